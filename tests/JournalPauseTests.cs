/*
 * Drives the journal and pause screens of Main through key presses, button handlers and frames,
 * then reads back what the UI shows. Each test resets the found, seen and met state the scripts
 * keep statically before Main loads, so no earlier test leaks into it. The journal is opened with
 * J, and each page turn waits two frames for the new page to start and draw. UI parts are reached
 * by path under Canvas/JournalPanel/Background, so these tests depend on that hierarchy. The pause
 * tests press Escape and check the pause panel, the player's movement, the save file and the scene
 * that follows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JournalPauseTests : GameTest
{
    /// <summary>Nothing found, met or seen yet (these live in static state), then Main as New Game loads it.</summary>
    private static void LoadFreshMain()
    {
        // Every ingredient's isFound is cleared by index from 0 up to GetListLength, so an item
        // picked up in an earlier test does not show as known.
        for (int i = 0; i < Ingredient.GetListLength(); i++) Ingredient.GetIngredient(i).isFound = false;
        // The four map flags are static too, and the chained assignment clears them all at once.
        UIJournalMap.seenPlains = UIJournalMap.seenIce = UIJournalMap.seenForest = UIJournalMap.seenDesert = false;
        // Freshly generated data replaces whatever an earlier test left in SaveAndLoad.data, such
        // as met characters or changed happiness.
        SaveAndLoad.data = new GameData().Generate();
        LoadMain();
    }

    /// <summary>J, then the frames the journal's pages need to start and draw.</summary>
    private static UIJournal OpenJournal()
    {
        Scenes.Press(KeyCode.J);
        Scenes.Frames(2);
        return Find<UIJournal>();
    }

    /// <summary>
    /// The journal button's handler is called directly in place of a click, then two frames let the
    /// newly shown page start and draw.
    /// </summary>
    private static void Turn(System.Action turn)
    {
        turn();
        Scenes.Frames(2);
    }

    /// <summary>
    /// Transform.Find also reaches inactive children, so pages and panels the journal has hidden
    /// are still found by path.
    /// </summary>
    private static Transform Journal(string path) => GameObject.Find("Canvas").transform.Find("JournalPanel/Background/" + path);

    private static T Journal<T>(string path) => Journal(path).GetComponent<T>();

    /// <summary>
    /// Lists only the direct children, by index from 0 to childCount - 1, in sibling order;
    /// grandchildren are left out.
    /// </summary>
    private static IEnumerable<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);

    /// <summary>The items listed directly under a journal container.</summary>
    private static T[] Items<T>(string path) => Children(Journal(path)).Select(c => c.GetComponent<T>()).ToArray();

    /// <summary>The pages shown and the tabs showing Active (not Inactive).</summary>
    private static string Shown()
    {
        var pages = Children(Journal("Pages")).Where(p => p.gameObject.activeSelf).Select(p => p.name);
        // A tab counts when its Active child is shown or its Inactive child is hidden, so only a
        // tab with Active hidden and Inactive shown is left out.
        var tabs = Children(Journal("Tabs")).Where(t => t.Find("Active").gameObject.activeSelf || !t.Find("Inactive").gameObject.activeSelf).Select(t => t.name);
        // Both lists are joined in child order; with only the Notes page and tab showing, the
        // result is PageNotes|TabNotes.
        return string.Join(",", pages) + "|" + string.Join(",", tabs);
    }

    [Fact]
    public void JOpensTheJournalWithItsSoundAndJClosesItWithItsOwn()
    {
        LoadFreshMain();
        // Thirty frames first let any sound from loading Main end, so the check after J sees only
        // the journal's opening sound.
        Scenes.Frames(30);
        Assert.False(AudioLibrary.Playing());

        OpenJournal();
        Assert.NotNull(GameObject.Find("Canvas/JournalPanel"));
        Assert.True(AudioLibrary.Playing());
        Assert.Equal("PageIngredient|TabIngredient", Shown());

        // Thirty more frames let the opening sound end, so a sound playing after the second J must
        // be the closing one.
        Scenes.Frames(30);
        Assert.False(AudioLibrary.Playing());
        // No frames run between this press and the checks, so the panel must be gone and the sound
        // started by the press itself.
        Scenes.Press(KeyCode.J);
        Assert.Null(GameObject.Find("Canvas/JournalPanel"));
        Assert.True(AudioLibrary.Playing());
    }

    [Fact]
    public void NextAndPreviousWrapAndTabsJumpShowingOnlyThatPageWhileTurnPageOnlyPlaysItsSound()
    {
        LoadFreshMain();
        UIJournal journal = OpenJournal();

        // Previous from the first page, Ingredients, wraps to the last page, Notes, and next from
        // Notes wraps back; the order begins Ingredients, Characters.
        Turn(journal.previousPage);
        Assert.Equal("PageNotes|TabNotes", Shown());
        Turn(journal.nextPage);
        Assert.Equal("PageIngredient|TabIngredient", Shown());
        Turn(journal.nextPage);
        Assert.Equal("PageCharacters|TabCharacters", Shown());
        Turn(journal.mapsPage);
        Assert.Equal("PageMap|TabMap", Shown());
        Turn(journal.notePage);
        Assert.Equal("PageNotes|TabNotes", Shown());
        Turn(journal.charactersPage);
        Assert.Equal("PageCharacters|TabCharacters", Shown());
        Turn(journal.ingredientsPage);
        Assert.Equal("PageIngredient|TabIngredient", Shown());

        // None of the tab jumps above played the journal's AudioSource; only turnPage does, and it
        // leaves the shown page as it was.
        AudioSource source = journal.GetComponent<AudioSource>();
        Assert.False(source.isPlaying);
        Turn(journal.turnPage);
        Assert.True(source.isPlaying);
        Assert.Same(journal.turnPageSound, source.clip);
        Assert.Equal("PageIngredient|TabIngredient", Shown());
    }

    [Fact]
    public void WhatThePlayerFoundAndWalkedShowsAndTheRestIsUnknown()
    {
        LoadFreshMain();
        // Ten frames of walking left bring the player to an ingredient, which Interact puts into
        // the first inventory slot.
        Host.SetAxis("Horizontal", -1);
        Scenes.Frames(10);
        Host.SetAxis("Horizontal", 0);
        Scenes.Press("Interact");
        Assert.Equal("Plains_FalseFruit", Names(Inventory)[0]);

        UIJournal journal = OpenJournal();
        // The four biome lists together hold exactly as many items as there are ingredients.
        Assert.Equal(Ingredient.GetListLength(), new[] { "Plains", "Forest", "Ice", "Desert" }.Sum(b => Items<UIIngredientItem>("Pages/PageIngredient/" + b).Length));
        // Items are named by display name, so the child is False Fruit while the ingredient's file
        // name is Plains_FalseFruit.
        UIIngredientItem found = Journal<UIIngredientItem>("Pages/PageIngredient/Plains/False Fruit");
        Assert.Equal("False Fruit", found.Name.text);
        Assert.Same(Ingredient.GetIngredient("Plains_FalseFruit").WorldSprite, found.Ingre.sprite);
        // Moss was never found after LoadFreshMain, so it must show ??? and its own unknown
        // sprite.
        UIIngredientItem unfound = Journal<UIIngredientItem>("Pages/PageIngredient/Forest/Moss");
        Assert.Equal("???", unfound.Name.text);
        Assert.Same(unfound.unknown, unfound.Ingre.sprite);

        Turn(journal.mapsPage);
        UIJournalMap map = Find<UIJournalMap>();
        // The player walked the Plains, so its three texts and its sprite show; Ice was never
        // seen, so all three of its texts read ???.
        Assert.Equal(new[] { "Plains", "Plains are Cool", "Plains" }, new[] { map.plainsText.text, map.plainsDes.text, map.ingPlains.text });
        Assert.Same(map.plains, map.Plains.sprite);
        Assert.Equal(new[] { "???", "???", "???" }, new[] { map.iceText.text, map.iceDes.text, map.ingIce.text });
        Assert.Same(map.Unknown, map.Ice.sprite);
    }

    [Fact]
    public void CharactersAreUnknownUntilMetAndAMetOnesDescriptionListsItsLastBarkUntilAKeyHidesIt()
    {
        LoadFreshMain();
        // Maya gets a happiness level and two barks, but haveMet is not set here; it must be true
        // once the characters page has been opened.
        NPC maya = SaveAndLoad.data.GetMainNpc("Maya");
        maya.happinessLevel = 1;
        maya.lastBark = new List<string> { "Maya:1:Hello", "Maya:2:Bye" };
        // The first generic character is marked met, so the first item of LeftGeneric must show
        // that name.
        NPC generic = SaveAndLoad.data.npcs[0];
        generic.haveMet = true;
        Turn(OpenJournal().charactersPage);

        UICharacterItem[] main = Items<UICharacterItem>("Pages/PageCharacters/Main");
        UICharacterItem[] left = Items<UICharacterItem>("Pages/PageCharacters/LeftGeneric");
        UICharacterItem[] right = Items<UICharacterItem>("Pages/PageCharacters/RightGeneric");
        // Four main characters, and the ten others split five and five between the two columns.
        Assert.Equal(new[] { 4, 5, 5 }, new[] { main.Length, left.Length, right.Length });
        // The right column holds the others at odd indexes 1, 3, 5, 7 and 9, in data order.
        Assert.Equal(SaveAndLoad.data.npcs.Where((n, i) => i % 2 == 1), right.Select(c => c.character));

        UICharacterItem met = main.Single(c => c.npcName == "Maya"), unmet = main.First(c => c.npcName != "Maya");
        Assert.Equal(new[] { "Maya", "Happiness Level: 1" }, new[] { met.Name.text, met.Likeness.text });
        Assert.True(maya.haveMet);
        Assert.Equal(new[] { "Name: ?", "Happiness: ?" }, new[] { unmet.Name.text, unmet.Likeness.text });
        Assert.Same(unmet.unknown, unmet.NPC.sprite);
        Assert.Equal(generic.name, left[0].Name.text);

        Text description = Journal<Text>("Description/Text");
        // An unmet character's description reads ???.
        unmet.description();
        Assert.Equal("???", description.text);
        // After two calls and one frame the description panel must still be shown, listing Maya's
        // barks in order, each followed by a newline.
        met.description();
        met.description();
        Scenes.Frames(1);
        Assert.True(Journal("Description").gameObject.activeSelf);
        Assert.Equal("Maya:1:Hello\nMaya:2:Bye\n", description.text);
        // One Space press hides the description panel.
        Scenes.Press(KeyCode.Space);
        Assert.False(Journal("Description").gameObject.activeSelf);
    }

    [Fact]
    public void NotesKeepEachPagesTextsAndStayWithinTheirPages()
    {
        LoadFreshMain();
        Turn(OpenJournal().notePage);
        UIJournalNotes notes = Find<UIJournalNotes>();

        // Previous on page 0 stays at 0 instead of wrapping, unlike the journal's pages.
        notes.previousPage();
        Assert.Equal(0, notes.page);
        (notes.leftField.text, notes.rightField.text) = ("left 0", "right 0");
        // A page not written yet shows a single space in each field.
        notes.nextPage();
        Assert.Equal((1, " ", " "), (notes.page, notes.leftField.text, notes.rightField.text));
        notes.leftField.text = "left 1";
        // Going back restores page 0's texts, so each page's texts are kept apart.
        notes.previousPage();
        Assert.Equal((0, "left 0", "right 0"), (notes.page, notes.leftField.text, notes.rightField.text));
        notes.nextPage();
        Assert.Equal("left 1", notes.leftField.text);
        // From page 1, numofPages presses would run past the end, but page must stop at numofPages
        // - 1.
        for (int i = 0; i < notes.numofPages; i++) notes.nextPage();
        Assert.Equal(notes.numofPages - 1, notes.page);
    }

    [Fact]
    public void EscapePausesAndStopsThePlayerAndEscapeResumes()
    {
        LoadFreshMain();
        float x = Player.transform.position.x;

        // The axis is pushed right after pausing, so any movement in the five paused frames would
        // change the player's x.
        Scenes.Press(KeyCode.Escape);
        Host.SetAxis("Horizontal", 1);
        Scenes.Frames(5);
        Assert.NotNull(GameObject.Find("Canvas/PausePanel"));
        // Exact equality: while paused, the player's x must not change at all.
        Assert.Equal(x, Player.transform.position.x);

        Scenes.Press(KeyCode.Escape);
        // The axis is still at 1 through these five frames, so after resuming the player must move
        // right before the axis is released.
        Scenes.Frames(5);
        Host.SetAxis("Horizontal", 0);
        Assert.Null(GameObject.Find("Canvas/PausePanel"));
        Assert.True(Player.transform.position.x > x);
    }

    [Fact]
    public void ResumeUndoesThePauseAndSaveAndExitSavesThenGoesToTheTitle()
    {
        LoadFreshMain();
        UIPause pause = Find<UIPause>();
        Scenes.Press(KeyCode.Escape);
        // OnResume is called directly as the Resume button's handler; it must hide the panel and
        // enable PlayerMovement again.
        pause.OnResume();
        Assert.Null(GameObject.Find("Canvas/PausePanel"));
        Assert.True(Player.GetComponent<PlayerMovement>().enabled);
        Scenes.Press(KeyCode.Escape);
        Assert.NotNull(GameObject.Find("Canvas/PausePanel"));

        // Deleting the file first ensures the text compared below was written by OnSaveExit and
        // not left by an earlier run.
        File.Delete(SaveFile);
        // A changed value makes the saved JSON differ from freshly generated data.
        SaveAndLoad.data.GetMainNpc("Sao").happinessLevel = 2;
        pause.OnSaveExit();
        // The file must hold exactly the JSON of the current data.
        Assert.Equal(JsonUtility.ToJson(SaveAndLoad.data), File.ReadAllText(SaveFile));
        // Scene loads wait in a queue, so the title scene is active only after a frame has run.
        Scenes.Frames(1);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
    }
}
