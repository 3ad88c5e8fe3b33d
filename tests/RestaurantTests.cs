/*
 * Runs xUnit tests against the restaurant game's Main scene on top of a GameTest base. Most tests
 * call NewGame to seed Unity's Random, generate fresh GameData, set the day state and load Main.
 * They then steer the game by setting input axes, pressing keys and stepping frames, and assert on
 * scene objects, positions, save-file presence and NPC state. The helpers locate the spawned
 * people, hand out ingredients, read the dialogue box and check whether the player can still move.
 * RunCutscene ties these together by stepping frames, with Space on every frame the box shows,
 * until no Cutscene remains.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using DayState = DayController.DayState;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>A day at the restaurant in the example's Main: people, cooking, serving, talking, cutscenes.</summary>
public class RestaurantTests : GameTest
{
    /// <summary>
    /// EnterRestaurant gives these three fruits, since the door only starts cooking once three
    /// items are held. As a dish they make "Calming Caramel Salad" in a GreenSweet bowl.
    /// </summary>
    private static readonly string[] Fruits = { "Plains_FalseFruit", "Plains_EggFruit", "Plains_FuzzyFruit" };

    /// <summary>Fresh people and the first day, the same on every run.</summary>
    private static void NewGame(int seed = 1)
    {
        // Seeding comes before Generate so that any random draws made while generating and loading
        // follow the seed. The first day test relies on this when it asserts that the first person
        // found is the main one.
        Random.InitState(seed);
        SaveAndLoad.data = new GameData().Generate();
        // The state is set before loading so the scene opens in daytime; the time test overwrites
        // it afterwards to start from other states.
        DayController.currentState = DayState.Day;
        LoadMain();
    }

    /// <summary>
    /// Every access searches the scene again, so an array taken earlier still holds the old people.
    /// After a new day those compare equal to null under Unity's overloaded ==, as the day tests
    /// check.
    /// </summary>
    private static NPCScript[] People => Object.FindObjectsOfType<NPCScript>();

    /// <summary>
    /// Single throws unless exactly one spawned person is a main one.
    /// </summary>
    private static NPCScript MainPerson => People.Single(p => NPC.IsMainNpc(p.Npc.name));

    private static void Give(params string[] names)
    {
        // Names are added in order, so Give(Fruits) on an empty inventory puts them in slots 0, 1
        // and 2, as the selector test's Names checks show.
        foreach (string name in names) Inventory.AddIngredient(Ingredient.GetIngredient(name));
    }

    private static void EnterRestaurant()
    {
        Give(Fruits);
        // With three items held, this moves the game to Cooking and the player to (0,-20,0).
        Enter(GameObject.Find("RestaurantDoorTrigger"), Player);
    }

    private static Transform Canvas => GameObject.Find("Canvas").transform;

    /// <summary>
    /// Holding the axis for one frame and releasing it for one reads as a single step. The selector
    /// test shows that holding it for three frames also moves only one slot.
    /// </summary>
    private static void Tap(string axis, int value)
    {
        Host.SetAxis(axis, value);
        Scenes.Frames(1);
        Host.SetAxis(axis, 0);
        Scenes.Frames(1);
    }

    private static UIDialogue Box => Find<UIDialogue>();

    /// <summary>
    /// While a line is still typing, this holds only the part typed so far.
    /// </summary>
    private static string Said => Box.transform.Find("Panel/Dialogue").GetComponent<Text>().text;

    /// <summary>Space a frame after the box opened shows the whole line.</summary>
    private static string SayAll()
    {
        // The frame lets the box open first, so Space completes the line instead of advancing it.
        // A further Space is needed to advance or close.
        Scenes.Frames(1);
        Scenes.Press(KeyCode.Space);
        return Said;
    }

    private static bool Walks()
    {
        // Holds right for three frames and compares positions exactly. False shows that cooking,
        // dialogue or a cutscene is locking the player.
        Vector3 from = Player.transform.position;
        Host.SetAxis("Horizontal", 1);
        Scenes.Frames(3);
        Host.SetAxis("Horizontal", 0);
        return !Player.transform.position.Equals(from);
    }

    /// <summary>Runs frames until no cutscene is left, pressing Space while the dialogue box shows.</summary>
    private static void RunCutscene(Action eachFrame = null)
    {
        // The 500-frame cap stops a cutscene that never ends from hanging the test; the loop ends
        // as soon as no Cutscene is found. eachFrame runs after each step, so callbacks see the
        // state that step produced.
        for (int frame = 0; Find<Cutscene>() != null && frame < 500; frame++)
        {
            if (Box.Showing) Scenes.Press(KeyCode.Space);
            else Scenes.Frames(1);
            eachFrame?.Invoke();
        }
    }

    #region Day cycle
    [Fact]
    public void ADayBringsFourPeopleTheDoorWithThreeItemsStartsCookingAndEndDayStartsTheNext()
    {
        NewGame();
        NPCScript[] first = People;
        // Four people stand 3 units apart along y = -5, with the main person first.
        Assert.Equal(new[] { -4.5f, -1.5f, 1.5f, 4.5f }, first.Select(p => p.transform.position.x));
        Assert.All(first, p => Assert.Equal(-5, p.transform.position.y));
        Assert.True(NPC.IsMainNpc(first[0].Npc.name));

        GameObject door = GameObject.Find("RestaurantDoorTrigger");
        Give(Fruits[0], Fruits[1]);
        // With only two items, entering changes nothing: the state stays Day and the player stays
        // at the origin.
        Enter(door, Player);
        Assert.Equal(DayState.Day, DayController.currentState);
        Assert.Equal(Vector3.zero, Player.transform.position);

        Give(Fruits[2]);
        Enter(door, Player);
        Assert.Equal(DayState.Cooking, DayController.currentState);
        // Cooking moves person i onto the spawn point RestaurantNPCSpawn i.
        for (int i = 0; i < 4; i++)
            Assert.Equal(GameObject.Find("RestaurantNPCSpawn" + i).transform.position, first[i].transform.position);
        // The camera sits over the player's x and y at z = -10, with following turned off.
        Assert.Equal(new Vector3(0, -20, 0), Player.transform.position);
        Assert.Equal(new Vector3(0, -20, -10), Camera.main.transform.position);
        Assert.False(Camera.main.GetComponent<CameraFollow>().enabled);
        Assert.True(Canvas.Find("TastingPanel").gameObject.activeSelf);
        Assert.False(Walks());

        // Served: each person's first meeting flags its first cutscene, which has no asset.
        var dish = new Dish(Fruits.Select(Ingredient.GetIngredient).ToArray());
        foreach (NPCScript person in first) person.EatDish(dish);
        NPC main = first[0].Npc;
        // Deleting the save first lets the later File.Exists check show that ending the day wrote
        // it.
        File.Delete(SaveFile);
        Enter(GameObject.Find("EndDay"), Player);
        // The extra frame lets Unity finish destroying the old people before they are checked.
        Scenes.Frames(1);

        Assert.Equal(DayState.Day, DayController.currentState);
        // The flag is cleared even though no cutscene played, and time goes straight back to Day.
        Assert.False(main.prefs[0].CutsceneToday);
        Assert.True(File.Exists(SaveFile));
        Assert.All(first, p => Assert.True(p == null));
        Assert.Equal(4, People.Length);
        Assert.Equal(0, Inventory.GetNumItems());
        // A new day clears the inventory, respawns four people and puts the player at (0,-14,0)
        // with the camera following again.
        Assert.Equal(new Vector3(0, -14, 0), Player.transform.position);
        Assert.True(Camera.main.GetComponent<CameraFollow>().enabled);
    }

    [Fact]
    public void EndDayPlaysTheMainPersonsDueCutsceneAndMovesTimeOnOnlyWhenItEnds()
    {
        NewGame();
        NPC main = MainPerson.Npc;
        main.haveMet = true;
        main.happinessLevel = 3;
        // Index 2 matches the Scene2 cutscene registered below, while happinessLevel is set to 3.
        main.prefs[2].CutsceneToday = true;
        // Stays registered for the rest of the run; no other test flags a third-stage cutscene.
        Scenes.IntroCutscene($"Dialogue/Cutscenes/{main.name}Scene2/Cutscene");
        EnterRestaurant();

        Enter(GameObject.Find("EndDay"), Player);
        Scenes.Frames(1);
        // Ending the day starts the cutscene and clears the flag at once, but time stays at
        // Cooking while the cutscene plays.
        Assert.NotNull(Find<Cutscene>());
        Assert.False(main.prefs[2].CutsceneToday);
        Assert.Equal(DayState.Cooking, DayController.currentState);

        // Day only comes once the cutscene is gone, and the player is then placed as on any new
        // day.
        RunCutscene();
        Assert.Equal(DayState.Day, DayController.currentState);
        Assert.Equal(new Vector3(0, -14, 0), Player.transform.position);
    }

    [Theory]
    [InlineData(DayState.Day, DayState.Cooking)]
    [InlineData(DayState.Cooking, DayState.Day)]
    [InlineData(DayState.Night, DayState.Day)]
    public void TimeGoesDayCookingNightAndNightBringsANewDay(DayState from, DayState to)
    {
        NewGame();
        NPCScript[] before = People;
        File.Delete(SaveFile);

        // Set after loading, so Main was loaded in Day and only the transition itself is tested.
        DayController.currentState = from;
        // IncrementTime is called directly rather than through a trigger.
        Find<DayController>().IncrementTime();
        Scenes.Frames(1);

        bool newDay = to == DayState.Day;
        Assert.Equal(to, DayController.currentState);
        // The tasting panel is open only in Cooking, the one target here that is not Day.
        Assert.Equal(!newDay, Canvas.Find("TastingPanel").gameObject.activeSelf);
        // Only leaving Cooking writes the save; going from Night to Day replaces the people
        // without saving.
        Assert.Equal(from == DayState.Cooking, File.Exists(SaveFile));
        Assert.Equal(newDay, before.All(p => p == null));
        // Only leaving Cooking moves the player to (0,-14,0); in the other rows the player stays
        // at the origin.
        Assert.Equal(from == DayState.Cooking ? new Vector3(0, -14, 0) : Vector3.zero, Player.transform.position);
    }
    #endregion

    #region Tasting, moving items, cooking
    [Fact]
    public void TastingNeedsThreeItemsSaysALinePerIngredientAndMovesOnToCooking()
    {
        NewGame();
        Give("Forest_Caterpillar", Fruits[0], Fruits[1]);
        Enter(GameObject.Find("RestaurantDoorTrigger"), Player);
        var taster = Find<TastingController>();
        // Tasting with nothing placed opens no dialogue at all.
        taster.Taste();
        Assert.False(Box.Showing);
        // Interact lifts the caterpillar from slot 0, a vertical tap moves to the taster's bar,
        // and Interact drops it into the taster's slot 0.
        Scenes.Press("Interact");
        Tap("InventoryVertical", 1);
        Scenes.Press("Interact");
        Assert.Equal("Forest_Caterpillar", taster.Inventory[0].FileName);

        // With two fruits left, Taste refuses and leaves the caterpillar where it is. After a
        // third fruit is given, it goes ahead and consumes the tasted item.
        taster.Taste();
        Assert.Equal("You must have three ingredients to cook!", SayAll());
        Assert.NotNull(taster.Inventory[0]);

        Give(Fruits[2]);
        Random.InitState(1); // picks the sweet line: the caterpillar's sweetness is 20, not above 20
        taster.Taste();
        Assert.Equal("This is not sweet at all.", SayAll());
        Assert.Null(taster.Inventory[0]);

        // MoveToCooking swaps the tasting panel for the crafting window.
        taster.MoveToCooking();
        Assert.False(Canvas.Find("TastingPanel").gameObject.activeSelf);
        Assert.True(Canvas.Find("CraftingWindow").gameObject.activeSelf);
    }

    [Fact]
    public void InventoryAxesStepAndWrapAcrossBarsAndInteractWhileCookingGrabsSwapsAndPlaces()
    {
        NewGame();
        EnterRestaurant();
        Scenes.Frames(1);
        Transform selector = GameObject.Find("Selector").transform;
        Text indicator = GameObject.Find("ItemIndicator/Text").GetComponent<Text>();
        InventorySlot[] bar = Inventory.invUI.InventorySlots;
        // Formats the selection as "bar,slot" for compact asserts.
        string At() => Selector.barIndex + "," + Selector.invIndex;

        Tap("InventoryHorizontal", 1);
        Assert.Equal("0,1", At());
        Assert.Equal(bar[1].transform.position, selector.position);
        Assert.Equal("Egg Fruit", indicator.text);
        Host.SetAxis("InventoryHorizontal", 1);
        Scenes.Frames(3);
        Host.SetAxis("InventoryHorizontal", 0);
        Scenes.Frames(1);
        Assert.Equal("0,2", At());
        // From 0,2 three taps pass 0,3 and 0,4 and wrap onto bar 1 slot 0, so bar 0 has five slots
        // here. Left from 1,0 wraps back to 0,4.
        Tap("InventoryHorizontal", 1);
        Tap("InventoryHorizontal", 1);
        Tap("InventoryHorizontal", 1);
        Assert.Equal("1,0", At());
        Tap("InventoryHorizontal", -1);
        Assert.Equal("0,4", At());
        // Two vertical taps come back to bar 0 with the slot reset to 0.
        Tap("InventoryVertical", 1);
        Tap("InventoryVertical", 1);
        Assert.Equal("0,0", At());

        // Interact on a filled slot lifts its item onto the selector's icon and empties the slot,
        // while the indicator keeps naming the held item.
        Scenes.Press("Interact");
        Assert.Equal(new string[] { null, "Plains_EggFruit", "Plains_FuzzyFruit", null, null }, Names(Inventory));
        Assert.False(bar[0].Occupied);
        Assert.True(selector.Find("Icon").gameObject.activeSelf);
        Assert.Equal("False Fruit", indicator.text);
        Tap("InventoryHorizontal", 1);
        // Interact on another filled slot swaps: the held False Fruit goes in and the Egg Fruit is
        // now held.
        Scenes.Press("Interact");
        Assert.Equal(new[] { null, "Plains_FalseFruit", "Plains_FuzzyFruit", null, null }, Names(Inventory));
        Assert.Equal("Egg Fruit", indicator.text);
        Tap("InventoryHorizontal", -1);
        // Interact on the empty slot places the held item and hides the icon.
        Scenes.Press("Interact");
        Assert.Equal(new[] { "Plains_EggFruit", "Plains_FalseFruit", "Plains_FuzzyFruit", null, null }, Names(Inventory));
        Assert.True(bar[0].Occupied && bar[1].Occupied);
        Assert.False(selector.Find("Icon").gameObject.activeSelf);

        // The bar before the selected one goes: the selection stays on its bar.
        Tap("InventoryVertical", 1);
        Inventory.invUI.gameObject.SetActive(false);
        Scenes.Frames(1);
        Assert.Equal("0,0", At());
        // Index 0 now names the tasting bar, which IsCurrentlyInventoryBar confirms.
        Assert.True(Selector.IsCurrentlyInventoryBar(Find<TastingController>()));
    }

    [Fact]
    public void CraftingThreeIngredientsMakesANamedDishPlaysTheCookingCutsceneAndServesEveryone()
    {
        NewGame();
        EnterRestaurant();
        Find<TastingController>().MoveToCooking();
        var crafter = Find<CraftingController>();
        // Slots 0 and 1 move from the inventory into the crafter's slots 0 and 1.
        for (int i = 0; i < 2; i++) crafter.AddIngredient(Inventory.RemoveIngredient(i), i);
        // Two ingredients are not enough: CraftDish keeps them, starts no cutscene and serves
        // nobody.
        crafter.CraftDish();
        Assert.Equal(2, crafter.GetNumItems());
        Assert.True(crafter.gameObject.activeSelf);
        Assert.Null(Find<Cutscene>());
        Assert.All(People, p => Assert.Equal(0, p.Npc.happinessLevel));

        crafter.AddIngredient(Inventory.RemoveIngredient(2), 2);
        // With the third ingredient, crafting empties the crafter, hides its window and starts the
        // serving cutscene.
        crafter.CraftDish();
        Assert.All(crafter.Inventory, Assert.Null);
        Assert.False(crafter.gameObject.activeSelf);
        Assert.NotNull(Find<Cutscene>());
        Assert.Equal("You made some Calming Caramel Salad!", SayAll());
        Assert.Equal("Bowl_GreenSweet", Box.transform.Find("Panel/Panel/Portrait").GetComponent<Image>().sprite.name);
        // This Space advances past the line, but the cutscene goes on and the player stays locked.
        Scenes.Press(KeyCode.Space);
        Assert.False(Walks());
        Assert.NotNull(Find<Cutscene>());

        Image fade = Canvas.Find("FadePanel").GetComponent<Image>();
        float darkest = 0;
        // Tracks the highest alpha, so the asserts show that the screen went fully dark at some
        // point and then cleared.
        RunCutscene(() => darkest = Math.Max(darkest, fade.color.a));
        Assert.True(darkest >= 1);
        Assert.Equal(Color.clear, fade.color);
        // Each person ate once, so each goes from level 0 to 1.
        Assert.All(People, p => Assert.Equal(1, p.Npc.happinessLevel));
        Assert.True(Walks());
    }

    [Fact]
    public void ADishGoesIntoTheFirstFreeSlotShowingItsBowl()
    {
        NewGame();
        // One fruit fills slot 0, so the dish's first free slot is 1.
        Give(Fruits[0]);
        var dish = new Dish(Fruits.Select(Ingredient.GetIngredient).ToArray());

        Inventory.invUI.UpdateIngredient(dish);

        InventorySlot[] slots = Inventory.invUI.InventorySlots;
        Assert.True(slots[1].Occupied);
        Assert.False(slots[2].Occupied);
        Image icon = slots[1].transform.Find("Icon").GetComponent<Image>();
        Assert.True(icon.gameObject.activeSelf);
        Assert.Equal("Bowl_GreenSweet", icon.sprite.name);
    }

    [Theory]
    [InlineData("Plains_FalseFruit,Plains_EggFruit,Plains_FuzzyFruit", "Calming Caramel Salad", 68, 1, 11, "Bowl_GreenSweet")]
    [InlineData("Plains_DandyFlower,Plains_BrownTrout,Ice_CrystalSmall", "Calming Bland Salad", 20, 20, 20, "Bowl_GreenAll")]
    [InlineData("Plains_FalseFruit,Desert_Landfish,Desert_Lizard", "Scorched Umami Stew", 30, 20, 31, "Bowl_GreenSweetSalty")]
    [InlineData("Plains_SpicyRoot,Ice_SeaUrchin,Ice_CrystalManOWar", "Chilled Hot Filet", 20, 43, 20, "Bowl_PurpleSpicy")]
    [InlineData("Plains_RedMeteorChunk,Forest_Butterfly,Forest_Caterpillar", "Mystical Rich Critter Fritters", 30, 30, 33, "Bowl_PurpleAll")]
    [InlineData("Plains_FalseFruit,Forest_Butterfly,Ice_SeaUrchin", "Familiar Caramel Soup", 45, 13, 16, "Bowl_GreenSweet")]
    [InlineData("Plains_FalseFruit,Plains_RedMeteorChunk,Forest_MagicMushroom,Desert_SandFish", "Familiar Sriracha Salad", 48, 38, 20, "Bowl_BlueSweetSpicy")]
    public void ADishTakesItsNameFlavourAndBowlFromItsIngredients(string ingredients, string name, int sweet, int spicy, int salty, string bowl)
    {
        // The fourth-to-last row lists four ingredients, so a Dish is built from any number of
        // them.
        var dish = new Dish(ingredients.Split(',').Select(Ingredient.GetIngredient).ToArray());

        Assert.Equal(name, dish.Name);
        // Comparing a tuple reports all three flavours on failure.
        Assert.Equal((sweet, spicy, salty), (dish.Sweet, dish.Spicy, dish.Salty));
        Assert.Equal(bowl, dish.Sprite.name);
    }

    /// <summary>Sao's second stage wants 20 to 70 of each flavour, her third 30 to 80 and tier 3.</summary>
    [Theory]
    [InlineData(false, 0, 99, 99, 99, 0, true, "Hungry Hungry Hungry")]
    [InlineData(true, 1, 20, 70, 20, 0, true, "Enough Enough Enough")]
    [InlineData(true, 1, 70, 20, 70, 0, true, "Enough Enough Enough")]
    [InlineData(true, 2, 50, 50, 50, 2, false, "Enough Enough Enough")]
    [InlineData(true, 1, 19, 50, 50, 0, false, "Low Hungry Hungry")]
    [InlineData(true, 1, 71, 50, 50, 0, false, "High Hungry Hungry")]
    [InlineData(true, 1, 50, 19, 50, 0, false, "Enough Low Hungry")]
    [InlineData(true, 1, 50, 71, 50, 0, false, "Enough High Hungry")]
    [InlineData(true, 1, 50, 50, 19, 0, false, "Enough Enough Low")]
    [InlineData(true, 1, 50, 50, 71, 0, false, "Enough Enough High")]
    public void APersonJudgesADishByTheirStage(bool met, int level, int salty, int sweet, int spicy, int tier, bool pleased, string judged)
    {
        // NPC.SAO is used directly and changed without NewGame, and every row sets haveMet and
        // happinessLevel before eating.
        NPC sao = NPC.SAO;
        sao.haveMet = met;
        sao.happinessLevel = level;
        // The initializer overrides flavours and tier after construction, so the fruits only
        // supply an ingredient list. The parameter order here is salty, sweet, spicy.
        var dish = new Dish(Fruits.Select(Ingredient.GetIngredient).ToArray()) { Salty = salty, Sweet = sweet, Spicy = spicy, Tier = tier };

        // A pleased person goes up one level and flags the cutscene of the level they were at; an
        // unpleased one changes neither.
        Assert.Equal(pleased, sao.EatDish(dish));
        Assert.Equal(pleased ? level + 1 : level, sao.happinessLevel);
        Assert.Equal(pleased, sao.prefs[level].CutsceneToday);
        // Even the unmet row leaves the person met after eating.
        Assert.True(sao.haveMet);
        // Each value is Low below the stage's range, High above it and Enough inside it. A first
        // meeting leaves all three Hungry whatever the dish holds.
        Assert.Equal(judged, $"{sao.saltyValue} {sao.sweetValue} {sao.spiceValue}");
    }
    #endregion

    #region Talking, dialogue, cutscenes
    [Fact]
    public void InteractWithAPersonShowsTheirBark()
    {
        NewGame();
        NPCScript stranger = People[1];
        // Puts the player 1.8 above the person at x -1.5, then taps Vertical -1 toward them before
        // Interact.
        Player.transform.position = new Vector3(-1.5f, -3.2f, 0);
        Tap("Vertical", -1);

        Scenes.Press("Interact");
        Assert.True(Box.Showing);
        // A person who is not a main one is named "Stranger".
        Assert.Equal("Stranger", Box.transform.Find("Panel/Panel/Name").GetComponent<Text>().text);
        Assert.Equal("Lovely day for foraging.", SayAll());
        Scenes.Press(KeyCode.Space);
        Assert.Equal("Mind the water, something bites.", SayAll());
        // lastBark holds the Generic bark file split on '\n'.
        Assert.Equal(Resources.Load<TextAsset>("Dialogue/Bark/Generic").text.Split('\n'), stranger.Npc.lastBark);
        Scenes.Press(KeyCode.Space);
        Assert.False(Box.Showing);

        // A main person's file for stage 1 is missing, so their "0" is read.
        NPC main = MainPerson.Npc;
        main.happinessLevel = 1;
        Player.transform.position = new Vector3(-4.5f, -3.2f, 0);
        Scenes.Press("Interact");
        // Bark lines read name:number:text, and only the third field is shown.
        string line = Resources.Load<TextAsset>($"Dialogue/Bark/{main.name}/0").text;
        Assert.Equal(line.Split(':')[2], SayAll());
    }

    [Theory]
    [InlineData(NPC.SpicyAmount.Low, NPC.SaltyAmount.High, NPC.SweetAmount.Low, "NotSpicy")]
    [InlineData(NPC.SpicyAmount.High, NPC.SaltyAmount.Enough, NPC.SweetAmount.Enough, "TooSpicy")]
    [InlineData(NPC.SpicyAmount.Enough, NPC.SaltyAmount.Low, NPC.SweetAmount.High, "NotSalty")]
    [InlineData(NPC.SpicyAmount.Hungry, NPC.SaltyAmount.High, NPC.SweetAmount.Enough, "TooSalty")]
    [InlineData(NPC.SpicyAmount.Enough, NPC.SaltyAmount.Enough, NPC.SweetAmount.Low, "NotSweet")]
    [InlineData(NPC.SpicyAmount.Enough, NPC.SaltyAmount.Enough, NPC.SweetAmount.High, "TooSweet")]
    [InlineData(NPC.SpicyAmount.Enough, NPC.SaltyAmount.Enough, NPC.SweetAmount.Enough, null)]
    [InlineData(NPC.SpicyAmount.Low, NPC.SaltyAmount.Hungry, NPC.SweetAmount.Low, "Bark")]
    public void AMainPersonWhoAteSaysTheReactionForTheFirstFlavourOff(NPC.SpicyAmount spice, NPC.SaltyAmount salt, NPC.SweetAmount sweet, string reaction)
    {
        NewGame();
        NPCScript main = MainPerson;
        (main.Npc.spiceValue, main.Npc.saltyValue, main.Npc.sweetValue) = (spice, salt, sweet);

        // StartTalking is called directly, with no movement or Interact.
        main.StartTalking();

        // The rows show the order of reactions. Spice is checked first unless it is Hungry (fourth
        // row), then salt, then sweet; all Enough gives the busy line. The last row gets the bark
        // even though spice is Low, so a Hungry salt takes precedence.
        string expected = reaction == null ? "This person's too busy eating to talk right now."
            : reaction == "Bark" ? Resources.Load<TextAsset>($"Dialogue/Bark/{main.name}/0").text.Split(':')[2]
            : Resources.Load<TextAsset>($"Dialogue/Reactions/{main.name}/{reaction}").text;
        Assert.Equal(expected, SayAll());
    }

    [Fact]
    public void ABarkOrCutsceneFileEndingInANewlineSaysEveryLineAndNoEmptyOne()
    {
        NewGame();
        NPCScript main = MainPerson;
        // Level 9 has no file of its own until one is registered for it below.
        main.Npc.happinessLevel = 9;
        Host.AddAsset($"Dialogue/Bark/{main.name}/9", new TextAsset(main.name + ":1:Back again?\n"));
        main.StartTalking();
        // The trailing newline yields no empty entry, so lastBark has exactly one line.
        Assert.Equal(new[] { main.name + ":1:Back again?" }, main.Npc.lastBark);
        Assert.Equal("Back again?", SayAll());
        Scenes.Press(KeyCode.Space);

        Host.AddAsset("Dialogue/Cutscenes/Trailing/0", new TextAsset("Maya:1:Hello\nPenn:2:Bye\n"));
        // Builds a cutscene asset holding one EventDialogue named "Trailing", which reads the file
        // registered at Dialogue/Cutscenes/Trailing/0.
        GameObject asset = Scenes.CutsceneAsset("Dialogue/Cutscenes/Trailing/Cutscene", c => Scenes.Add<EventDialogue>(c, e => e.cutsceneName = "Trailing"));
        Object.Instantiate(asset).GetComponent<Cutscene>().Play();
        Assert.Equal("Hello", SayAll());
        Scenes.Press(KeyCode.Space);
        Assert.Equal("Bye", SayAll());
        Scenes.Press(KeyCode.Space);
        Assert.False(Box.Showing);
        // Steps the remaining events until the cutscene is gone, after which the player can walk.
        RunCutscene();
        Assert.True(Walks());
    }

    [Fact]
    public void DialogueTypesOutWithVoiceAndSpaceCompletesAdvancesAndCloses()
    {
        NewGame();
        // Two lines are queued with different speeds and voices, and Play starts the first.
        Box.AddLine("Maya", null, EDialogueSpeed.Slow, "Hello there", AudioName.NPCVoice_highFemale);
        Box.AddLine("Penn", null, EDialogueSpeed.Fast, "Hi", AudioName.NPCVoice_lowMale);
        Box.Play();

        // Slow is 0.1 to 0.3 s a letter: 1 to 5 letters in half a second.
        Scenes.Frames(25);
        Assert.InRange(Said.Length, 1, 5);
        // Assert.StartsWith takes the expected start first, so this checks that what is shown is a
        // prefix of "Hello there".
        Assert.StartsWith(Said, "Hello there");
        Assert.True(AudioLibrary.Playing());
        Assert.False(Walks());

        // The first Space completes the line and stops the voice; the second moves to Penn's line.
        Scenes.Press(KeyCode.Space);
        Assert.Equal("Hello there", Said);
        Assert.False(AudioLibrary.Playing());
        Scenes.Press(KeyCode.Space);
        Assert.Equal("Penn", Box.transform.Find("Panel/Panel/Name").GetComponent<Text>().text);
        // Ten frames are enough for Fast to type both letters.
        Scenes.Frames(10);
        Assert.Equal("Hi", Said);

        // The last Space closes the box, hides its panel and turns interaction back on.
        Scenes.Press(KeyCode.Space);
        Assert.False(Box.Showing);
        Assert.False(Box.transform.Find("Panel").gameObject.activeSelf);
        Assert.True(Player.GetComponent<InteractionScript>().enabled);
        Assert.True(Walks());
    }

    [Fact]
    public void ACutscenePlaysItsEventsStageByStageThenFreesThePlayer()
    {
        NewGame();
        Enter(GameObject.Find("TriggerCutscene"), Player);
        var cutscene = Find<Cutscene>();
        int finished = 0;
        cutscene.finishCutscene += () => finished++;
        Image fade = Canvas.Find("FadePanel").GetComponent<Image>();
        Transform visitor = GameObject.Find("Visitor").transform;
        // The visitor spawns as a child of the cutscene at (-12,-14,0) while the screen is fully
        // black and before Maya exists.
        Assert.Equal(cutscene.transform, visitor.parent);
        Assert.Equal(new Vector3(-12, -14, 0), visitor.position);
        Assert.Equal(1, fade.color.a);
        Assert.Null(cutscene.transform.Find("Maya"));
        Assert.False(Walks());

        // -1 marks that Maya has not appeared yet.
        float fadeWhenMayaCame = -1;
        int firstLeg = 0, secondLeg = 0, afterTalk = 0;
        Vector3 whereWhenTalking = default;
        bool talked = false, soundAfterTalk = false;
        RunCutscene(() =>
        {
            // Records the fade alpha on Maya's first frame; the later assert shows the fade-in had
            // finished by then.
            if (fadeWhenMayaCame < 0 && cutscene && cutscene.transform.Find("Maya")) fadeWhenMayaCame = fade.color.a;
            if (!visitor) return;
            Vector3 at = visitor.position;
            // Counts frames strictly inside each leg: 2 units along y = -14, then 4 units along x
            // = -10. The second count being about twice the first shows the visitor moves at a
            // steady speed.
            if (at.y == -14 && at.x > -12 && at.x < -10) firstLeg++;
            if (at.x == -10 && at.y > -14 && at.y < -10) secondLeg++;
            // Records where the visitor stood when the dialogue first opened, expected to be the
            // end of the second leg.
            if (Box.Showing && !talked) (talked, whereWhenTalking) = (true, at);
            // afterTalk counts frames after the dialogue closed; only the first of them checks
            // whether a sound effect is playing.
            if (talked && !Box.Showing && afterTalk++ == 0) soundAfterTalk = Find<AudioManager>().IsPlayingEffect();
        });

        Assert.True(fadeWhenMayaCame <= 0);
        Assert.InRange(secondLeg, 2 * firstLeg - 2, 2 * firstLeg + 2);
        Assert.Equal(new Vector3(-10, -10, 0), whereWhenTalking);
        Assert.True(soundAfterTalk);
        // Fifty or more frames pass after the talk before the cutscene ends.
        Assert.True(afterTalk >= 50);
        // finishCutscene fires exactly once, and the visitor is destroyed along with the cutscene.
        Assert.Equal(1, finished);
        Assert.True(visitor == null);
        Assert.Equal(Color.clear, fade.color);
        Assert.True(Walks());
    }

    [Fact]
    public void AGenericPersonSpawnedUnderTheFieldsNameIsMovedByThatName()
    {
        NewGame();
        GameObject asset = Scenes.CutsceneAsset("Dialogue/Cutscenes/Guest/Cutscene", cutscene =>
        {
            // The path runs from Point0 (-12,-14) to Point1 (-10,-14) and is passed to EventMove
            // as its start.
            GameObject walk = Scenes.Make("Path", cutscene.transform);
            Scenes.Make("Point0", walk.transform, -12, -14);
            Scenes.Make("Point1", walk.transform, -10, -14);
            // The spawn event's name field becomes the spawned object's name, which the move event
            // then uses as its entity.
            Scenes.Add<EventSpawnNpc>(cutscene, e => { e.name = "Guest"; e.generic = true; });
            Scenes.Add<EventMove>(cutscene, e => { e.entity = "Guest"; e.start = walk; e.totalTime = 0.5f; });
        });

        Object.Instantiate(asset).GetComponent<Cutscene>().Play();
        // Play spawns the generic person at once, and the found object carries an NPCScript.
        Assert.NotNull(GameObject.Find("Guest").GetComponent<NPCScript>());
        RunCutscene();
        Assert.Null(Find<Cutscene>());
        Assert.True(Walks());
    }
    #endregion
}
