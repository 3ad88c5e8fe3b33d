/*
 * Checks the title screen and the save round trip through the scenes and the static save data.
 * LoadTitle loads the title scene, waits one frame so its objects exist, and returns the load
 * button, whose interactable state shows whether a save file was found. The tests reset the save
 * file and the shared data first, so that what they check can only come from the step under test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    private static Button LoadTitle()
    {
        SceneManager.LoadScene("TitleScene");
        Scenes.Frames(1);
        return GameObject.Find("LoadGame_Button").GetComponent<Button>();
    }

    [Fact]
    public void WithoutASaveLoadIsOffAndNewGameStartsMainWithFreshPeople()
    {
        // With the save file gone, the load button must be off and NewGame must build new data
        // rather than read any.
        File.Delete(SaveFile);
        GameData before = SaveAndLoad.data;

        Assert.False(LoadTitle().interactable);
        Find<TitleScene>().NewGame();
        Scenes.Frames(2);

        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.NotSame(before, SaveAndLoad.data);
        NPCScript[] people = Object.FindObjectsOfType<NPCScript>();
        Assert.Equal(4, people.Length);
        // Exactly one of the four people holds a main NPC.
        Assert.Single(people, p => NPC.IsMainNpc(p.Npc.name));
        Assert.All(people, p => Assert.Contains(p.Npc, SaveAndLoad.data.mainNpcs.Concat(SaveAndLoad.data.npcs)));
    }

    [Fact]
    public void LoadGameStartsMainWithTheSavedData()
    {
        LoadMain();
        SaveAndLoad.data.mainNpcs[0].happinessLevel = 3;
        SaveAndLoad.Save();
        // Swapping in freshly generated data means the 3 checked below can only come back from the
        // file.
        SaveAndLoad.data = new GameData().Generate();

        Assert.True(LoadTitle().interactable);
        Find<TitleScene>().Load_Scene();
        Scenes.Frames(2);

        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(3, SaveAndLoad.data.mainNpcs[0].happinessLevel);
    }

    [Fact]
    public void EscapeOnTheTitleQuits()
    {
        LoadTitle();
        int quits = 0;
        // The handler is removed right after the key press so it cannot count quits from later
        // tests.
        void Quit() => quits++;
        Application.quitting += Quit;
        Scenes.Press(KeyCode.Escape);
        Application.quitting -= Quit;

        Assert.Equal(1, quits);
    }

    [Fact]
    public void PauseSaveWritesTheFileThatLoadReadsBackEqual()
    {
        LoadMain();
        NPC maya = SaveAndLoad.data.GetMainNpc("Maya");
        maya.happinessLevel = 2;
        maya.prefs[1].CutsceneToday = true;
        maya.lastBark.Add("Maya:1:Hello");
        // The JSON is taken before saving and the file is deleted, so the later Load reads only
        // what OnSave wrote.
        string saved = JsonUtility.ToJson(SaveAndLoad.data);
        File.Delete(SaveFile);

        Find<UIPause>().OnSave();
        SaveAndLoad.data = new GameData();
        SaveAndLoad.Load();

        Assert.Equal(saved, JsonUtility.ToJson(SaveAndLoad.data));
        Assert.Equal(2, SaveAndLoad.data.GetMainNpc("Maya").happinessLevel);
        // Ten generic NPCs must survive the round trip alongside the main ones.
        Assert.Equal(10, SaveAndLoad.data.npcs.Count);
    }
}
