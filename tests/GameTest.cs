using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The scripts keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the host's part through the example's scenes; each test loads its scene afresh.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>Where SaveAndLoad writes the game.</summary>
    protected static readonly string SaveFile = Path.Combine(Application.persistentDataPath, "GameData.json");

    protected GameTest()
    {
        Scenes.Register();
        Host.Errors.Clear();
    }

    /// <summary>No script threw along the way (the stand-in logs it and goes on, as Unity does).</summary>
    public virtual void Dispose() => Assert.Empty(Host.Errors);

    /// <summary>Loads Main as New Game does and runs its first frames.</summary>
    protected static void LoadMain()
    {
        SceneManager.LoadScene("Assets/Scenes/Main.unity");
        Scenes.Frames(2);
    }

    protected static GameObject Player => GameObject.Find("Player");

    protected static InventoryController Inventory => Player.GetComponent<InventoryController>();

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static string[] Names(InventoryController inventory) => inventory.Inventory.Select(i => i?.FileName).ToArray();

    /// <summary>Delivers a trigger contact, as the physics engine would.</summary>
    protected static void Enter(GameObject trigger, GameObject other) => trigger.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
}
