/*
 * Drives the Main scene by setting input axes, pressing keys and stepping frames, then checks
 * positions, animator values, audio sources, sorting orders and static flags. Walk holds the axes
 * for a number of frames and then zeroes them, so no later frame keeps moving. NewDay pushes the
 * day controller from cooking into the next day, which is what triggers regrowth and animal
 * spawning. Static flags such as the seen-biome and in-plains flags keep their values across
 * tests, so tests that read them set them first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The world jobs of Main: walking, footsteps, music, foraging, food regions, animals and small pieces.</summary>
public class WorldTests : GameTest
{
    /// <summary>Holds the movement axes for some frames, then lets go.</summary>
    private static void Walk(float horizontal, float vertical, int frames)
    {
        // Both axes stay set for every frame stepped, then drop to zero so any input left over
        // cannot move the player in the caller's later frames.
        Host.SetAxis("Horizontal", horizontal);
        Host.SetAxis("Vertical", vertical);
        Scenes.Frames(frames);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
    }

    /// <summary>Ends the cooking stage: night follows and rolls into a new day, as the game does.</summary>
    private static void NewDay()
    {
        // IncrementTime moves on from whatever state is current, so forcing Cooking first makes
        // the step always land on the night that starts a new day.
        DayController.currentState = DayController.DayState.Cooking;
        Find<DayController>().IncrementTime();
        Scenes.Frames(1);
    }

    /// <summary>
    /// Index 0 is used as the music source and index 1 as the footstep source throughout these
    /// tests.
    /// </summary>
    private static AudioSource Source(int index) => GameObject.Find("GameManager").GetComponents<AudioSource>()[index];

    /// <summary>
    /// Compares only x and y, to three decimal places, so z and float drift are ignored.
    /// </summary>
    private static void AssertAt(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 3);
        Assert.Equal(y, position.y, 3);
    }

    #region Walk
    [Fact]
    public void AxesMoveTurnAnimateAndSortThePlayerFreezeStopsItAndTheCameraFollows()
    {
        LoadMain();
        var movement = Player.GetComponent<PlayerMovement>();
        var animator = Player.GetComponent<Animator>();
        var renderer = Player.GetComponent<SpriteRenderer>();
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.Equal(80, renderer.sortingOrder);

        // Ten frames at full right input move the player 0.6, which is 0.06 per frame, and the
        // camera tracks x and y while keeping z at -10.
        Walk(1, 0, 10);
        AssertAt(0.6f, 0, Player.transform.position);
        Assert.Equal(PlayerMovement.direction.RIGHT, movement.dir);
        AssertAt(0.6f, 0, camera.position);
        Assert.Equal(-10, camera.position.z);

        Walk(0, -1, 10);
        AssertAt(0.6f, -0.6f, Player.transform.position);
        Assert.Equal(133, renderer.sortingOrder); // (int) truncates (-0.54 - 0.8) * -100 = 133.99...
        Assert.True(animator.GetBool("moving"));

        // While frozen, the held axis moves nothing and the animator's moving flag and walking
        // both read false.
        movement.Freeze();
        Walk(0, -1, 10);
        AssertAt(0.6f, -0.6f, Player.transform.position);
        Assert.False(animator.GetBool("moving"));
        Assert.False(movement.walking);

        movement.Unfreeze();
        Walk(0, -1, 10);
        // After unfreezing, ten more frames add another 0.6 downward, from -0.6 to -1.2.
        AssertAt(0.6f, -1.2f, Player.transform.position);
        // One frame with the axes released is enough to clear the moving flag.
        Scenes.Frames(1);
        Assert.False(animator.GetBool("moving"));
    }

    /// <summary>Vertical input turns first and horizontal wins on diagonals.</summary>
    [Theory]
    [InlineData(-1, 0, PlayerMovement.direction.LEFT, -1, 0)]
    [InlineData(1, 0, PlayerMovement.direction.RIGHT, 1, 0)]
    [InlineData(0, 1, PlayerMovement.direction.UP, 0, 1)]
    [InlineData(0, -1, PlayerMovement.direction.DOWN, 0, -1)]
    [InlineData(1, 1, PlayerMovement.direction.RIGHT, 1, 0)]
    [InlineData(-1, -1, PlayerMovement.direction.LEFT, -1, 0)]
    public void InputSetsTheFacingAndTheAnimatorValues(float h, float v, PlayerMovement.direction dir, float x, float y)
    {
        LoadMain();
        // A single frame of input sets the facing; the animator stores the enum's integer and the
        // unit x and y of that facing, so (1, 1) gives RIGHT with x 1 and y 0.
        Walk(h, v, 1);

        var animator = Player.GetComponent<Animator>();
        Assert.Equal(dir, Player.GetComponent<PlayerMovement>().dir);
        Assert.Equal((int)dir, animator.GetInteger("dir"));
        Assert.Equal(x, animator.GetFloat("x"));
        Assert.Equal(y, animator.GetFloat("y"));
    }
    #endregion

    #region Footsteps
    [Fact]
    public void WalkingOnGrassStepsEveryTwoClipLengthsMarksThePlainsAndStopsWithThePlayer()
    {
        LoadMain();
        // Both flags are cleared so that only this walk can set them.
        UIJournalMap.seenPlains = false;
        BugSpawning.inPlains = false;
        AudioSource steps = Source(1);
        AudioManager audio = Find<AudioManager>();

        Host.SetAxis("Horizontal", 1);
        Scenes.Frames(1);
        Assert.StartsWith("Grass Step", steps.clip.name);
        Assert.True(steps.isPlaying);
        Assert.True(UIJournalMap.seenPlains);
        Assert.True(BugSpawning.inPlains);
        // Counting from the first step, the clip has stopped by frame 20 and plays again within
        // the next 12 frames.
        Scenes.Frames(19);
        Assert.False(steps.isPlaying);
        Scenes.Frames(12);
        Assert.True(steps.isPlaying);

        // Letting go stops the step on the next frame, and it stays silent through 40 more frames.
        Host.SetAxis("Horizontal", 0);
        Scenes.Frames(1);
        Assert.False(steps.isPlaying);
        Assert.False(audio.stepping);
        Scenes.Frames(40);
        Assert.False(steps.isPlaying);
    }

    [Theory]
    [InlineData(0, 0, "grass", "Plains")]
    [InlineData(22, 0, "dirt", "Forest")]
    [InlineData(27, 0, "sand", "Desert")]
    [InlineData(35, 0, "snow", "Ice")]
    [InlineData(0, -35, "wood", null)]
    public void TheTileUnderThePlayerPicksTheSurfaceItsStepsAndTheBiomeSeen(float x, float y, string surface, string biome)
    {
        LoadMain();
        UIJournalMap.seenPlains = UIJournalMap.seenForest = UIJournalMap.seenDesert = UIJournalMap.seenIce = false;
        // The flag starts at the opposite of its expected result for grass and sand, so those
        // cases only pass if walking changes it: grass starts false and must end true, sand starts
        // true and must end false.
        BugSpawning.inPlains = surface != "grass";
        Player.transform.position = new Vector3(x, y, 0);
        Walk(1, 0, 1);

        // "grass" becomes "Grass", the name shared by the tile sprite and the step clips.
        string tileName = char.ToUpper(surface[0]) + surface.Substring(1);
        Assert.Equal(surface, Find<AudioManager>().stepSurface);
        Assert.StartsWith(tileName + " Step", Source(1).clip.name);
        var data = new TileData();
        // The tile is read at the truncated cell, so (22, 0) reads cell (22, 0) of the reader's
        // tilemap.
        Player.GetComponent<TileReader>().tile.GetTileData(new Vector3Int((int)x, (int)y, 0), null, ref data);
        Assert.Equal(tileName, data.sprite.name);
        var seen = new[] { ("Plains", UIJournalMap.seenPlains), ("Forest", UIJournalMap.seenForest), ("Desert", UIJournalMap.seenDesert), ("Ice", UIJournalMap.seenIce) };
        // At most one biome flag may be set; the wood tile at (0, -35) sets none.
        Assert.Equal(biome == null ? new string[0] : new[] { biome }, seen.Where(s => s.Item2).Select(s => s.Item1));
        Assert.Equal(surface != "sand", BugSpawning.inPlains);
    }

    [Fact]
    public void AnUnknownSurfaceIsLoggedAndPlaysNoStep()
    {
        LoadMain();
        Find<AudioManager>().ChangeStepSurface("mud");
        var log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so the log line can be checked, and the finally block
        // restores the console even if walking throws.
        Console.SetOut(log);
        try { Walk(1, 0, 2); }
        finally { Console.SetOut(console); }

        // An unparsed surface is logged and the step source stays silent instead of playing a
        // clip.
        Assert.Contains("could not parse sound surface (surface \"mud\")", log.ToString());
        Assert.False(Source(1).isPlaying);
    }
    #endregion

    #region Music
    [Fact]
    public void EnteringTheTransitionFadesOutSwapsTheThemeAndFadesInAndTheSameThemeChangesNothing()
    {
        LoadMain();
        AudioSource music = Source(0);
        GameObject transition = GameObject.Find("SceneTransition");

        // Music fades over frames: about half volume with the old theme after 25, the ice theme
        // playing after 80, and full volume after 130.
        Enter(transition, Player);
        Scenes.Frames(25);
        Assert.Equal(0.5f, music.volume, 1);
        Assert.Equal("Plains Theme", music.clip.name);
        Scenes.Frames(55);
        Assert.Equal("Ice Theme", music.clip.name);
        Assert.True(music.isPlaying);
        Scenes.Frames(50);
        Assert.Equal(1, music.volume);

        // Entering again when the theme is already ice starts no fade, so volume stays at 1.
        Enter(transition, Player);
        Scenes.Frames(10);
        Assert.Equal(1, music.volume);
        Assert.Equal("Ice Theme", music.clip.name);
    }
    #endregion

    #region Forage
    [Fact]
    public void InteractPicksUpTheFacedItemsAndTDropsTheSelectedOne()
    {
        LoadMain();
        // A second indicator that wakes gives way to the first.
        Object.Instantiate(GameObject.Find("ItemIndicator"));
        // Ten frames left face the player toward the false fruit before Interact.
        Walk(-1, 0, 10);
        Scenes.Press("Interact");

        Assert.Equal("Plains_FalseFruit", Names(Inventory)[0]);
        Assert.Null(GameObject.Find("Plains_FalseFruit"));
        Transform bar = GameObject.Find("InventoryBar").transform;
        Assert.True(bar.Find("Slot1/Icon").gameObject.activeSelf);
        Assert.Equal("False Fruit", GameObject.Find("ItemIndicator").GetComponentInChildren<Text>().text);

        // Fifty frames right reach the salt, and it fills the next free slot; Names shows empty
        // slots as null across all five.
        Walk(1, 0, 50);
        Scenes.Press("Interact");
        Assert.Equal(new[] { "Plains_FalseFruit", "Plains_Salt", null, null, null }, Names(Inventory));

        // One frame of the inventory axis moves the selection from the first slot to the second,
        // and T drops that selected item.
        Host.SetAxis("InventoryHorizontal", 1);
        Scenes.Frames(1);
        Host.SetAxis("InventoryHorizontal", 0);
        Scenes.Press(KeyCode.T);
        Assert.Equal(new[] { "Plains_FalseFruit", null, null, null, null }, Names(Inventory));
        Assert.False(bar.Find("Slot2").GetComponent<InventorySlot>().Occupied);
    }

    [Fact]
    public void PickedSaltStaysPassableGivesNothingAndRegrowsOnTheThirdNewDay()
    {
        LoadMain();
        GameObject salt = GameObject.Find("Plains_Salt");
        var collider = salt.GetComponent<BoxCollider2D>();
        var resource = salt.GetComponent<Resource>();
        // The second Interact hits the already picked salt, so the inventory still holds a single
        // salt.
        Walk(1, 0, 40);
        Scenes.Press("Interact");
        Scenes.Press("Interact");

        Assert.Equal(new[] { "Plains_Salt", null, null, null, null }, Names(Inventory));
        Assert.Equal("Plains_SaltPicked", salt.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(collider.enabled);
        // While picked, the resource gives no ingredient and its collider is off, so the player
        // can walk through it.
        Assert.Null(resource.PickupIngredient());

        // After two new days the salt is still picked; only the third restores the collider, the
        // world sprite and the ingredient.
        NewDay();
        NewDay();
        Assert.False(collider.enabled);
        NewDay();
        Assert.True(collider.enabled);
        Assert.Equal(Ingredient.GetIngredient("Plains_Salt").WorldSprite, salt.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("Plains_Salt", resource.PickupIngredient().FileName);
    }

    [Fact]
    public void AFullInventoryLeavesTheItem()
    {
        LoadMain();
        // Five items fill every slot, so the pickup has nowhere to go and the fruit stays in the
        // world.
        for (int i = 0; i < 5; i++) Inventory.AddIngredient(Ingredient.GetIngredient("Plains_Starflower"));
        Walk(-1, 0, 10);
        Scenes.Press("Interact");

        Assert.NotNull(GameObject.Find("Plains_FalseFruit"));
        Assert.All(Names(Inventory), name => Assert.Equal("Plains_Starflower", name));
    }

    [Theory]
    [InlineData("Plains_WasteWheat", "Plains", "Waste Wheat")]
    [InlineData("Plains_Salt", "Plains", "Salt")]
    public void NamesSplitAtTheBiomeAndAtCapitals(string fileName, string biome, string name)
    {
        Ingredient ingredient = Ingredient.GetIngredient(fileName);

        // "Plains_WasteWheat" splits at the underscore into the biome "Plains" and at the capital
        // W into "Waste Wheat".
        Assert.Equal(biome, ingredient.Biome);
        Assert.Equal(name, ingredient.Name);
    }

    [Fact]
    public void UnknownNamesAndIdsFindNoIngredient()
    {
        Assert.Equal(-1, Ingredient.GetIDByName("Plains_Nothing"));
        Assert.Null(Ingredient.GetIngredient(-1));
        // GetListLength is one past the last valid id, so it finds nothing just like -1 does.
        Assert.Null(Ingredient.GetIngredient(Ingredient.GetListLength()));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    [InlineData(5, false)]
    [InlineData(-1, false)]
    public void AddingAtAnIndexRefusesABadIndexOrATakenSlot(int index, bool added)
    {
        LoadMain();
        Ingredient fruit = Ingredient.GetIngredient("Plains_FalseFruit"), salt = Ingredient.GetIngredient("Plains_Salt");
        // Slot 0 is taken first, so index 1 succeeds while 0 is taken and 5 and -1 lie outside the
        // five slots.
        Inventory.AddIngredient(fruit, 0);

        Assert.Equal(added, Inventory.AddIngredient(salt, index));
        Assert.Equal(added ? 2 : 1, Inventory.GetNumItems());
        Assert.Equal(fruit, Inventory.Inventory[0]);
        // Slot2 in the bar shows inventory index 1.
        Assert.Equal(added, GameObject.Find("InventoryBar").transform.Find("Slot2").GetComponent<InventorySlot>().Occupied);
    }
    #endregion

    #region Food regions
    [Fact]
    public void TheFoodRegionScattersItsCountOfItsIngredientsInsideItsBounds()
    {
        LoadMain();
        Transform region = GameObject.Find("FoodRegion").transform;
        string[] resources = region.GetComponent<FoodSpawningRegion>().resources;

        // The region holds three spawned children, each a clone of one of its listed resources and
        // each inside x 6 to 10 and y -10 to -6.
        Assert.Equal(3, region.childCount);
        for (int i = 0; i < region.childCount; i++)
        {
            Transform food = region.GetChild(i);
            Assert.Contains(food.name, resources.Select(r => r + "(Clone)"));
            Assert.Equal("Item", food.tag);
            Assert.InRange(food.position.x, 6, 10);
            Assert.InRange(food.position.y, -10, -6);
        }
    }

    [Fact]
    public void FoodIsPlacedOnlyWhereNothingElseStands()
    {
        LoadMain();
        // A 3.6 by 4 blocker centred at (49.8, 50) spans x 48.0 to 51.6, which leaves only a strip
        // at the right edge of the 4-wide region centred at x 50.
        GameObject blocker = Scenes.Make("Blocker", null, 49.8f, 50);
        Scenes.Add<BoxCollider2D>(blocker, c => c.size = new Vector2(3.6f, 4));
        GameObject region = Scenes.Make("Region", null, 50, 50);
        // The region stays inactive while its components are set up, so the spawner runs only on
        // activation, with size, count and resources already in place.
        region.SetActive(false);
        Scenes.Add<SpriteRenderer>(region, sr => sr.size = new Vector2(4, 4));
        Scenes.Add<FoodSpawningRegion>(region, f => { f.spawnRatePerDay = 2; f.resources = new[] { "Plains_Starflower" }; });
        region.SetActive(true);

        Vector3[] spots = Enumerable.Range(0, region.transform.childCount).Select(i => region.transform.GetChild(i).position).ToArray();
        Assert.Equal(2, spots.Length);
        // Both spots fall in that free strip and are more than 0.6 apart in y.
        Assert.All(spots, p => Assert.InRange(p.x, 51.7f, 52));
        Assert.True(Math.Abs(spots[0].y - spots[1].y) > 0.6f);

        // No free spot at all: the region gives up and places nothing.
        blocker.GetComponent<BoxCollider2D>().size = new Vector2(5, 5);
        GameObject full = Scenes.Make("Full", null, 50, 50);
        full.SetActive(false);
        Scenes.Add<SpriteRenderer>(full, sr => sr.size = new Vector2(4, 4));
        Scenes.Add<FoodSpawningRegion>(full, f => { f.spawnRatePerDay = 1; f.resources = new[] { "Plains_Starflower" }; });
        full.SetActive(true);
        Scenes.Frames(1);
        Assert.Equal(0, full.transform.childCount);
    }
    #endregion

    #region Animals
    [Fact]
    public void ANewDaySpawnsAnAnimalThatWalksItsWaypointsInALoopFacingItsWay()
    {
        LoadMain();
        AnimalSpawner spawner = Find<AnimalSpawner>();
        // Setting the private spawn chance to 1 makes the next new day spawn for certain.
        Scenes.Field(spawner, "spawnChance", 1f);
        AnimalBehavior[] before = Object.FindObjectsOfType<AnimalBehavior>();
        NewDay();

        // Excepting the animals already present isolates the one spawned by this new day.
        AnimalBehavior animal = Assert.Single(Object.FindObjectsOfType<AnimalBehavior>().Except(before));
        Assert.Equal(Scenes.AnimalName + "(Clone)", animal.name);
        Assert.Same(spawner.transform, animal.transform.parent);
        AssertAt(-10, -10, animal.transform.position);
        var sprite = animal.GetComponent<SpriteRenderer>();

        // Along the loop the animal first walks right on y -10 with flipX on, then up past y -9
        // with flipX off, then back down with flipX on again.
        Scenes.Frames(40);
        Assert.True(sprite.flipX);
        Assert.Equal(-10, animal.transform.position.y, 3);
        Assert.True(animal.transform.position.x > -10);
        Scenes.Frames(120);
        Assert.False(sprite.flipX);
        Assert.True(animal.transform.position.y > -9);
        Scenes.Frames(180);
        Assert.True(sprite.flipX);
        Assert.True(animal.transform.position.y < -9.5f);
    }

    [Fact]
    public void NoAnimalSpawnsWithNoChance()
    {
        LoadMain();
        // A chance of 0 must leave the animal count unchanged after a new day.
        Scenes.Field(Find<AnimalSpawner>(), "spawnChance", 0f);
        int before = Object.FindObjectsOfType<AnimalBehavior>().Length;
        NewDay();

        Assert.Equal(before, Object.FindObjectsOfType<AnimalBehavior>().Length);
    }
    #endregion

    #region Small world pieces
    [Fact]
    public void BoatsSwapThePlayerBetweenThemAndIgnoreOthers()
    {
        LoadMain();
        GameObject plains = GameObject.Find("PlainsBoat"), ice = GameObject.Find("IceBoat");

        // Each boat sends the player to a fixed point: the plains boat to (15, 17), the ice boat
        // to (15, 3).
        Enter(plains, Player);
        AssertAt(15, 17, Player.transform.position);
        Enter(ice, Player);
        AssertAt(15, 3, Player.transform.position);
        GameObject npc = Find<NPCScript>().gameObject;
        Vector3 at = npc.transform.position;
        // Only the player is moved; an NPC entering the boat stays where it stood.
        Enter(plains, npc);
        AssertAt(at.x, at.y, npc.transform.position);
    }

    [Theory]
    [InlineData(true, -120)]
    [InlineData(false, -170)]
    public void SceneryDrawsByTheBottomOfItsColliderOrByItsWholeHeight(bool collider, int order)
    {
        LoadMain();
        // The expected orders differ by 50, which is the collider's -0.5 y offset times -100.
        GameObject rock = Scenes.Make("Rock", null, 0, 1.7f);
        Scenes.Add<SpriteRenderer>(rock);
        if (collider) Scenes.Add<BoxCollider2D>(rock, c => c.offset = new Vector2(0, -0.5f));
        Scenes.Add<EnvironmentalEntity>(rock);
        Scenes.Frames(1);

        Assert.Equal(order, rock.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void APlacedNpcTakesAGenericOrTheNamedMainNpc()
    {
        LoadMain();
        GameObject visitor = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Visitor"));
        GameObject penn = Scenes.Make("Penn");
        // Penn stays inactive until SetNpc has its name, so the NPC is assigned on activation with
        // the name already set.
        penn.SetActive(false);
        Scenes.Add<SpriteRenderer>(penn);
        Scenes.Add<Animator>(penn);
        Scenes.Add<NPCScript>(penn);
        Scenes.Add<SetNpc>(penn, s => s.mainNpcName = "Penn");
        penn.SetActive(true);

        // A placed visitor gets a generic NPC from the data, while SetNpc binds the very main NPC
        // object named Penn.
        Assert.Contains(visitor.GetComponent<NPCScript>().Npc, SaveAndLoad.data.npcs);
        Assert.Same(SaveAndLoad.data.GetMainNpc("Penn"), penn.GetComponent<NPCScript>().Npc);
    }

    [Fact]
    public void TheEntranceRaisesItsEventOnACollision()
    {
        LoadMain();
        int entered = 0;
        GameObject door = Scenes.Make("Entrance");
        Scenes.Add<EntranceTester>(door, e => { e.OnEnter = new UnityEvent(); e.OnEnter.AddListener(() => entered++); });
        // The collision message is sent directly with the player's collider, and the entrance must
        // raise OnEnter once.
        door.SendMessage("OnCollisionEnter2D", new Collision2D(Player.GetComponent<Collider2D>()));

        Assert.Equal(1, entered);
    }

    [Fact]
    public void ThePopupDrawsItsLabelAtTheObjectOnlyWhileShown()
    {
        LoadMain();
        Scenes.Add<ItemNamePopup>(Scenes.Make("Popup", null, 1, 1));
        Scenes.Frames(1);
        Assert.Empty(GUI.Labels);

        // The label is drawn only in the frame while the flag is set; it is cleared again at once
        // so later tests start hidden.
        ItemNamePopup.showText = true;
        Scenes.Frames(1);
        ItemNamePopup.showText = false;
        var (position, text) = Assert.Single(GUI.Labels);
        Assert.Equal("Spicy", text);
        // The label is 40 by 20 and placed from the object's position at (1, 1).
        Assert.Equal(new Rect(459, 241, 40, 20), position);
    }

    [Fact]
    public void AWaypointDrawsARedArrowToTheNextAndTheLastDrawsNone()
    {
        LoadMain();
        Transform path = GameObject.Find("AnimalSpawner").transform.Find("Waypoints");

        Gizmos.Lines.Clear();
        // The first waypoint draws three red lines: the shaft from (-10, -10) to the next waypoint
        // at (-6, -10), and two barbs back from the tip.
        path.GetChild(0).gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(3, Gizmos.Lines.Count);
        Assert.All(Gizmos.Lines, l => Assert.Equal(Color.red, l.color));
        AssertAt(-10, -10, Gizmos.Lines[0].from);
        AssertAt(-6, -10, Gizmos.Lines[0].to);
        // Each barb is 0.25 long at 45 degrees, so both its x and y offsets are 0.25 / √2, about
        // 0.177.
        float barb = 0.25f / (float)Math.Sqrt(2);
        AssertAt(-6 - barb, -10 + barb, Gizmos.Lines[1].to);
        AssertAt(-6 - barb, -10 - barb, Gizmos.Lines[2].to);

        Gizmos.Lines.Clear();
        // The third child is the last waypoint, with no next point to draw toward.
        path.GetChild(2).gameObject.SendMessage("OnDrawGizmos");
        Assert.Empty(Gizmos.Lines);
    }
    #endregion
}
