/*
 * Drives one seeded session through the code-built scenes and prints what it finds at each stage.
 * Scenes.Register has to come before the first LoadScene, because a scene's objects exist only
 * once its sceneLoaded handler has built them. Two frames run after each load before anything is
 * looked up.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// A short scripted session: the title screen, a new game, the first day in Main, a few steps
/// and one pick-up.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scenes.Register();
        // A fixed seed makes every UnityEngine.Random result the same on each run.
        UnityEngine.Random.InitState(7);

        SceneManager.LoadScene("TitleScene");
        Scenes.Frames(2);
        Console.WriteLine("Title: Load Game interactable = " + GameObject.Find("LoadGame_Button").GetComponent<Button>().interactable);

        Object.FindObjectOfType<TitleScene>().NewGame();
        Scenes.Frames(2);
        Console.WriteLine("Main, day state " + DayController.currentState + ", people: "
            + string.Join(", ", Object.FindObjectsOfType<NPCScript>().Select(n => n.name)));

        // Ten 0.02 s frames of axis -1, then axis 0, move the player toward the fruit Scenes
        // places at (-2, 0) before Interact is pressed.
        Host.SetAxis("Horizontal", -1);
        Scenes.Frames(10);
        Host.SetAxis("Horizontal", 0);
        GameObject player = GameObject.Find("Player");
        Console.WriteLine("Walked left to " + player.transform.position + ", facing " + player.GetComponent<PlayerMovement>().dir);

        Scenes.Press("Interact");
        Scenes.Frames(1);
        Console.WriteLine("Inventory: " + string.Join(", ",
            player.GetComponent<InventoryController>().Inventory.Select(i => i == null ? "-" : i.Name)));
        return 0;
    }
}
