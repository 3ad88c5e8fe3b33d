/*
 * Base region for minigames. Start finds the player and stores it in a static field that other
 * scripts use. StartMinigame freezes the player and adds the matching scene, and the static
 * helpers hand out a caught ingredient and give control back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MinigameRegion : MonoBehaviour
{
    public enum MinigameType { BugCatcher, Fishing };
    public static GameObject player;
    public string[] Ingredients;

    protected const string fishingSceneName = "FishingMinigame";
    protected const string bugSceneName = "BugGrabberGame";
    protected Rigidbody2D playerRB;
    public MinigameType minigameType { get; protected set; }

    /// <summary>
    /// Seconds to wait before making a loaded minigame scene active; FishSpawner also waits this
    /// long before its first spawn.
    /// </summary>
    public static float GameLoadBuffer = 2f;

    // Use this for initialization
    protected virtual void Start()
    {
        player = GameObject.Find("Player");
        playerRB = player.GetComponent<Rigidbody2D>();
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public virtual void StartMinigame()
    {
        player.GetComponent<InteractionScript>().enabled = false;
        player.GetComponent<PlayerMovement>().enabled = false;

        // Only the branch for the current minigameType runs, and a region left at the default type
        // starts the bug catcher.
        if (minigameType == MinigameType.BugCatcher)
        {
            BugSpawning.ChangeBugs(Ingredients);
            SceneManager.LoadSceneAsync(bugSceneName, LoadSceneMode.Additive);
            StartCoroutine(SetActiveScene(bugSceneName));
        }

        if (minigameType == MinigameType.Fishing)
        {
            AudioLibrary.Play(AudioName.FishCast);
            FishSpawner.fishes = Ingredients;
            SceneManager.LoadSceneAsync(fishingSceneName, LoadSceneMode.Additive);
            StartCoroutine(SetActiveScene(fishingSceneName));
        }
    }

    protected IEnumerator SetActiveScene(string sceneName)
    {
        // Made active after a fixed wait, and later if loading takes longer than that.
        yield return new WaitForSeconds(GameLoadBuffer);
        while (!SceneManager.GetSceneByName(sceneName).isLoaded)
        {
            yield return null;
        }

        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
    }

    /// <summary>
    /// Puts the ingredient into the player's inventory and then restores movement, so a catch also
    /// ends the frozen state.
    /// </summary>
    public static void AddIngredient(int ID)
    {
        player.GetComponent<InventoryController>().AddIngredient(Ingredient.GetIngredient(ID));
        EnablePlayerMovement();
    }

    public static void AddIngredient(string name)
    {
        AddIngredient(Ingredient.GetIDByName(name));
    }

    public static void EnablePlayerMovement()
    {
        player.GetComponent<Animator>().SetTrigger("OnMinigameComplete");
        player.GetComponent<InteractionScript>().enabled = true;
        player.GetComponent<PlayerMovement>().enabled = true;
    }
}
