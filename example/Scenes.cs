/*
 * Builds in code, for the host, what scene and prefab files would hold. Register, guarded to act
 * once, puts blank sounds, bowl sprites and prefab objects in the host's asset table. It then
 * hooks SceneManager.sceneLoaded, so that loading TitleScene, Main, FishingMinigame or
 * BugGrabberGame builds that scene's objects. The builders share a few helpers: Make places a
 * named, tagged object, Add attaches a component and fills it through a callback, and Field sets
 * fields by reflection. Prefabs made once are kept in static fields for later builders. Frames and
 * Press drive the host in 0.02 s steps.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code what the scene and prefab files would hold, with the names,
/// tags, layers, children and inspector values the scripts look up, and runs frames.
/// </summary>
public static class Scenes
{
    #region Fields
    /// <summary>
    /// Seconds passed to each Host.Step, so Frames(10) advances 0.2 s in ten steps.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>Ingredients the food region scatters.</summary>
    public static readonly string[] FoodNames = { "Plains_FalseFruit", "Plains_EggFruit", "Plains_Starflower" };
    /// <summary>
    /// Ingredients the bug region offers; BuildMain hands this array to the MinigameRegion.
    /// </summary>
    public static readonly string[] BugNames = { "Forest_Butterfly", "Forest_SmallBeetle", "Forest_MediumBeetle", "Forest_WalkingStick" };
    /// <summary>
    /// One name serves as the animal prefab's asset path, its Resource ID lookup and the
    /// AnimalSpawner's animalName in Main.
    /// </summary>
    public const string AnimalName = "Plains_Chicken";

    /// <summary>Sound files the scripts load from Resources/Sounds, as blank half-second clips.</summary>
    private static readonly string[] SoundNames =
    {
        "FishBobSplash", "FishCast", "FishCaught", "FishFail", "FishOnLine", "FishReelIn", "FishSplash1", "FishSplash2",
        "FishSplash3", "CookingProcess", "CookingDishMade", "CookingServe", "JournalOpen", "JournalClose", "NPCVoice_lowMale",
        "NPCVoice_verylowMale", "NPCVoice_mediumMale", "NPCVoice_meduimFemale", "NPCVoice_highFemale", "NPCVoice_veryHighFemale",
        "None", "bug walking", "bug running", "squish bug"
    };

    /// <summary>Dish bowls, Resources/Items/Bowls/Bowl_&lt;tier colour&gt;&lt;flavour&gt;, as blank sprites.</summary>
    private static readonly string[] BowlColours = { "Green", "Purple", "Blue" };
    /// <summary>
    /// Seven flavours for each of the three colours, so Register adds 21 bowl sprites, such as
    /// Items/Bowls/Bowl_BlueSpicySalty.
    /// </summary>
    private static readonly string[] BowlFlavours = { "All", "Sweet", "Spicy", "Salty", "SpicySalty", "SweetSalty", "SweetSpicy" };

    /// <summary>
    /// Made once by BuildPrefabs and handed on later: the NPC prefab to Main's spawning region, the
    /// two item templates to the journal pages.
    /// </summary>
    private static GameObject npcPrefab, ingredientItem, characterItem;
    /// <summary>
    /// Guards Register, so a second call neither adds the assets again nor subscribes a second
    /// handler, which would build every scene twice per load.
    /// </summary>
    private static bool registered;
    #endregion

    #region Host
    /// <summary>Adds the prefabs and sounds and builds each scene when SceneManager loads it.</summary>
    public static void Register()
    {
        if (registered) return;
        registered = true;
        foreach (string sound in SoundNames)
            Host.AddAsset("Sounds/" + sound, Clip(sound, 0.5f));
        foreach (string colour in BowlColours)
            foreach (string flavour in BowlFlavours)
                Host.AddAsset("Items/Bowls/Bowl_" + colour + flavour, new Sprite { name = "Bowl_" + colour + flavour });
        // Prefabs are made here, once, however many scenes are loaded later.
        BuildPrefabs();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // A scene with any other name gets no objects.
            switch (scene.name)
            {
                case "TitleScene": BuildTitle(); break;
                case "Main": BuildMain(); break;
                case "FishingMinigame": BuildFishing(); break;
                case "BugGrabberGame": BuildBugGame(); break;
            }
        };
    }

    public static void Frames(int count)
    {
        // A count of zero or less runs no step.
        for (int i = 0; i < count; i++) Host.Step(FrameTime);
    }

    /// <summary>Holds a button for one frame.</summary>
    public static void Press(string button)
    {
        // The release after the frame matters: Input marks a Down only when a button goes from
        // released to held, so a button left held would give no Down on the next Press.
        Host.SetButton(button, true);
        Frames(1);
        Host.SetButton(button, false);
    }

    /// <summary>
    /// Same as the button overload, for a key, and released for the same reason.
    /// </summary>
    public static void Press(KeyCode key)
    {
        Host.SetKey(key, true);
        Frames(1);
        Host.SetKey(key, false);
    }

    /// <summary>A new object at a place relative to its parent.</summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", string layer = "Default")
    {
        var go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        go.transform.position = new Vector3(x, y, 0);
        // SetParent with worldPositionStays false keeps the x, y just set as the local position,
        // so a child at (1, 0) under a parent at (0, -5) ends at (1, -5).
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        // The callback runs only after AddComponent has returned, so the fields it sets are filled
        // after anything AddComponent itself sets off.
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>Sets a private serialized field, as the inspector does.</summary>
    public static void Field(object target, string name, object value)
    {
        // Walks from the concrete type up through its base types, because GetField on a derived
        // type does not return a private field declared in a base class.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            // DeclaredOnly limits each lookup to one level, so the most derived field of that name
            // is the one set.
            FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field == null) continue;
            field.SetValue(target, value);
            return;
        }
        // No level declares the field; the exception carries the name that was asked for.
        throw new ArgumentException(name);
    }

    /// <summary>
    /// One channel at 44100 samples per second; the AudioClip length becomes samples divided by
    /// frequency, so Clip(x, 0.5f) gives 22050 samples and a length of 0.5 s.
    /// </summary>
    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    private static GameObject Trigger(string name, Transform parent, float x, float y, float width, float height, string tag = "Untagged", string layer = "Default")
    {
        GameObject go = Make(name, parent, x, y, tag, layer);
        // A trigger collider of the given size at the given place, with no renderer.
        Add<BoxCollider2D>(go, c => { c.size = new Vector2(width, height); c.isTrigger = true; });
        return go;
    }

    private static GameObject Area(string name, Transform parent, float x, float y, float width, float height, string tag = "Untagged", string layer = "Default")
    {
        GameObject go = Make(name, parent, x, y, tag, layer);
        // Gives the area its extent through the SpriteRenderer's size, with no collider; the
        // fishing and bug regions add theirs separately.
        Add<SpriteRenderer>(go, sr => sr.size = new Vector2(width, height));
        return go;
    }

    private static GameObject Asset(string path, string name)
    {
        // Made without a parent and registered with the host under the path scripts pass to
        // Resources.
        var go = new GameObject(name);
        Host.AddAsset(path, go);
        return go;
    }

    private static Image UIImage(string name, Transform parent, bool active = true)
    {
        GameObject go = Make(name, parent);
        // Set active or hidden before the Image is added.
        go.SetActive(active);
        return Add<Image>(go);
    }

    private static Text UIText(string name, Transform parent) => Add<Text>(Make(name, parent));
    #endregion

    #region Prefabs
    private static void BuildPrefabs()
    {
        npcPrefab = Asset("Prefabs/Base NPC", "Base NPC");
        Npc(npcPrefab);

        foreach (string food in FoodNames)
            Item(Asset("Prefabs/Ingredients/" + food, food), food);

        GameObject animal = Asset("Prefabs/Ingredients/Animals/" + AnimalName, AnimalName);
        Item(animal, AnimalName);
        // The animal prefab is an item like the foods, plus an AnimalBehavior whose speed is set
        // to 2 through Field.
        Field(Add<AnimalBehavior>(animal), "speed", 2f);

        GameObject debris = Asset("Prefabs/Debris/Log", "Log");
        Add<SpriteRenderer>(debris, sr => sr.size = new Vector2(1, 0.5f));
        // Gravity off, as for every Rigidbody2D built here.
        Add<Rigidbody2D>(debris, rb => rb.gravityScale = 0);
        Add<BoxCollider2D>(debris);
        Add<Debris>(debris, d => d.Speed = 1);

        // Cooking cutscene events, in the order added: a 0.5 s fade out to opaque black, the
        // CookingProcess clip, then a cleared fade.
        CutsceneAsset("Dialogue/Cutscenes/Cooking/Cutscene", cutscene =>
        {
            Add<EventFade>(cutscene, e => { e.fadeMode = EventFade.FadeMode.Out; e.fadeTime = 0.5f; e.color = new Color(0, 0, 0, 1); });
            Add<EventSound>(cutscene, e => e.clip = Clip("CookingProcess", 0.5f));
            Add<EventClearFade>(cutscene);
        });
        IntroCutscene("Dialogue/Cutscenes/Intro/Cutscene");

        // Journal list templates: each child is made under the prefab object itself, and the
        // component's fields point at those children.
        ingredientItem = Asset("Prefabs/Journal/IngredientItem", "IngredientItem");
        Add<UIIngredientItem>(ingredientItem, i =>
        {
            i.Ingre = UIImage("Image", ingredientItem.transform);
            i.Name = UIText("Name", ingredientItem.transform);
            i.unknown = new Sprite { name = "Unknown" };
        });
        characterItem = Asset("Prefabs/Journal/CharacterItem", "CharacterItem");
        Add<UICharacterItem>(characterItem, c =>
        {
            c.NPC = UIImage("Image", characterItem.transform);
            c.Name = UIText("Name", characterItem.transform);
            c.Likeness = UIText("Likeness", characterItem.transform);
            c.unknown = new Sprite { name = "Unknown" };
        });
    }

    private static void Npc(GameObject npc)
    {
        // Shared by the base NPC prefab and the visitor: tag Person, layer Interactable, a 1 x 2
        // sprite, an animator, a collider and NPCScript.
        npc.tag = "Person";
        npc.layer = LayerMask.NameToLayer("Interactable");
        Add<SpriteRenderer>(npc, sr => sr.size = new Vector2(1, 2));
        Add<Animator>(npc);
        Add<BoxCollider2D>(npc);
        Add<NPCScript>(npc);
    }

    /// <summary>An ingredient lying in the world.</summary>
    public static GameObject Item(GameObject item, string fileName)
    {
        item.tag = "Item";
        item.layer = LayerMask.NameToLayer("Interactable");
        Add<SpriteRenderer>(item);
        Add<BoxCollider2D>(item);
        // The ID is looked up by the file name passed in, which every caller in this file also
        // uses as the object's name.
        Add<Resource>(item, r => r.ID = Ingredient.GetIDByName(fileName));
        return item;
    }

    public static GameObject CutsceneAsset(string path, Action<GameObject> events)
    {
        GameObject cutscene = Asset(path, "Cutscene");
        // Cutscene is added before the events callback runs, so it comes first on the object and
        // the events follow in the order the callback adds them.
        Add<Cutscene>(cutscene);
        events(cutscene);
        return cutscene;
    }

    /// <summary>
    /// A cutscene with every kind of event: a fade in alongside a spawned visitor (who takes a
    /// generic NPC through SetNpc), a main NPC, the visitor's walk, dialogue, a sound, a wait and
    /// a cleared fade.
    /// </summary>
    public static GameObject IntroCutscene(string path)
    {
        // The visitor prefab is made before the cutscene so that EventSpawn can reference it.
        GameObject visitor = Asset("Prefabs/Visitor", "Visitor");
        Npc(visitor);
        Add<SetNpc>(visitor, s => s.generic = true);

        return CutsceneAsset(path, cutscene =>
        {
            // Spawn point and path are children of the cutscene object, which is made at the
            // origin, so the walk runs from (-12, -14) to (-10, -14) to (-10, -10).
            Transform spawn = Make("SpawnPoint", cutscene.transform, -12, -14).transform;
            GameObject walk = Make("Path", cutscene.transform);
            Make("Point0", walk.transform, -12, -14);
            Make("Point1", walk.transform, -10, -14);
            Make("Point2", walk.transform, -10, -10);
            Add<EventFade>(cutscene, e => { e.fadeMode = EventFade.FadeMode.In; e.fadeTime = 0.5f; e.isAsync = true; });
            Add<EventSpawn>(cutscene, e => { e.prefab = visitor; e.name = "Visitor"; e.spawnPos = spawn; });
            // The main NPC spawns at the same point as the visitor.
            Add<EventSpawnNpc>(cutscene, e => { e.name = "Maya"; e.spawnPos = spawn; });
            Add<EventMove>(cutscene, e => { e.entity = "Visitor"; e.start = walk; e.totalTime = 1; });
            Add<EventDialogue>(cutscene, e => { e.cutsceneName = "Intro"; e.dialogueNumber = 0; });
            Add<EventSound>(cutscene, e => e.clip = Clip("Door", 0.5f));
            Add<EventWait>(cutscene, e => e.waitTime = 0.5f);
            Add<EventClearFade>(cutscene);
        });
    }
    #endregion

    #region Scenes
    private static void BuildTitle()
    {
        // Only two objects: the TitleScene script and a LoadGame_Button whose interactable Program
        // prints.
        Add<TitleScene>(Make("TitleScene"));
        Add<Button>(Make("LoadGame_Button"));
    }

    private static void BuildMain()
    {
        // Five SoundTile instances, and the same ones are both painted on the ground and handed to
        // TileReader's lists.
        SoundTile wood = Tile("Wood"), grass = Tile("Grass"), snow = Tile("Snow"), dirt = Tile("Dirt"), sand = Tile("Sand");
        GameObject ground = Make("Ground", layer: "Tilemap");
        // A 200 x 200 collider centred on the origin, larger than the 80 x 80 cells painted below.
        Add<BoxCollider2D>(ground, c => c.size = new Vector2(200, 200));
        Tilemap groundMap = Add<Tilemap>(ground);
        // Cells -40 to 39 on both axes, 6400 in all. The row test comes first, so any y below -30
        // is wood; otherwise x from 30 is snow, 25 to 29 sand, 20 to 24 dirt and the rest grass.
        // For example, (27, 5) is sand and (35, -35) is wood.
        for (int x = -40; x < 40; x++)
            for (int y = -40; y < 40; y++)
                groundMap.SetTile(new Vector3Int(x, y, 0), y < -30 ? wood : x >= 30 ? snow : x >= 25 ? sand : x >= 20 ? dirt : grass);

        // Tagged Water on the Interactable layer, with a 10 x 4 collider at y = 10 (8 to 12), just
        // above the fishing region's 6 to 8.
        GameObject water = Make("Water", null, 0, 10, "Water", "Interactable");
        Add<Tilemap>(water);
        Add<BoxCollider2D>(water, c => c.size = new Vector2(10, 4));

        GameObject player = Make("Player", tag: "Player");
        Add<Rigidbody2D>(player, rb => rb.gravityScale = 0);
        // A 0.8 x 0.4 collider offset 0.8 down, at the bottom of the 1 x 2 sprite.
        Add<BoxCollider2D>(player, c => { c.size = new Vector2(0.8f, 0.4f); c.offset = new Vector2(0, -0.8f); });
        Add<SpriteRenderer>(player, sr => sr.size = new Vector2(1, 2));
        var idle = new AnimationClip { name = "Idle", length = 1 };
        var cast = new AnimationClip { name = "FishDown", length = 1 };
        var controller = new RuntimeAnimatorController { name = "Player" };
        controller.animationClips.Add(idle);
        controller.animationClips.Add(cast);
        // Trigger names map to clips: casting goes to FishDown, OnMinigameComplete to Idle.
        controller.triggers["casting"] = cast;
        controller.triggers["OnMinigameComplete"] = idle;
        Add<Animator>(player, a => a.runtimeAnimatorController = controller);
        Add<PlayerMovement>(player);
        // Five slots, the same count as the InventoryBar that BuildCanvas makes and assigns back
        // to this controller.
        InventoryController inventory = Add<InventoryController>(player, i => i.InventorySize = 5);
        Add<InteractionScript>(player);
        Add<TileReader>(player, t =>
        {
            t.woodTiles = new TileBase[] { wood };
            t.grassTiles = new TileBase[] { grass };
            t.snowTiles = new TileBase[] { snow };
            t.dirtTiles = new TileBase[] { dirt };
            t.sandTiles = new TileBase[] { sand };
        });

        GameObject camera = Make("Main Camera", tag: "MainCamera");
        // The camera sits at z = -10, in front of the objects at z = 0.
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(camera);
        Add<Rigidbody2D>(camera, rb => rb.gravityScale = 0);
        Add<CameraFollow>(camera);

        GameObject manager = Make("GameManager");
        // Three sources on the manager; only the first starts with a clip, a 60-second theme.
        Add<AudioSource>(manager, s => s.clip = Clip("Plains Theme", 60));
        Add<AudioSource>(manager);
        Add<AudioSource>(manager);
        Add<AudioManager>(manager, a =>
        {
            // Two blank 0.3 s step clips per surface, for the same five surfaces as the tiles.
            a.woodStep = Steps("Wood");
            a.grassStep = Steps("Grass");
            a.snowStep = Steps("Snow");
            a.dirtStep = Steps("Dirt");
            a.sandStep = Steps("Sand");
        });
        Add<DayController>(manager);
        Add<BasicConversation>(manager);
        Add<UIPause>(manager);
        Add<AudioPlayer>(Make("AudioPlayer"));

        // Takes the inventory built above, because the canvas's bar and that controller are linked
        // to each other.
        BuildCanvas(inventory);

        // A 4 x 4 area at (8, -8), given the three FoodNames and a rate of 3 per day.
        GameObject food = Area("FoodRegion", null, 8, -8, 4, 4);
        Add<FoodSpawningRegion>(food, f => { f.spawnRatePerDay = 3; f.resources = FoodNames; });
        // Two loose items: a false fruit at (-2, 0), two units left of the player's start, and
        // salt at (4, 0).
        Item(Make("Plains_FalseFruit", null, -2, 0), "Plains_FalseFruit");
        Item(Make("Plains_Salt", null, 4, 0), "Plains_Salt");

        GameObject fishing = Area("FishingRegion", null, 0, 7, 10, 2);
        Add<BoxCollider2D>(fishing, c => { c.size = new Vector2(10, 2); c.isTrigger = true; });
        Field(Add<FishingRegion>(fishing), "poolType", FishingPoolType.PlainsPool);

        // Tagged BugMinigame on the Interactable layer; its 2 x 2 collider is left solid, not a
        // trigger.
        GameObject bugs = Area("BugRegion", null, -8, 0, 2, 2, "BugMinigame", "Interactable");
        Add<BoxCollider2D>(bugs, c => c.size = new Vector2(2, 2));
        Add<MinigameRegion>(bugs, m => m.Ingredients = BugNames);

        GameObject spawning = Make("NPCSpawningRegion", null, 0, -5);
        var spawnPoints = new GameObject[4];
        // Local x = i * 3 - 4.5 gives -4.5, -1.5, 1.5 and 4.5, and the parent at (0, -5) puts all
        // four at world y = -5.
        for (int i = 0; i < 4; i++) spawnPoints[i] = Make("NPCSpawn" + i, spawning.transform, i * 3 - 4.5f, 0);
        Add<NPCSpawningRegion>(spawning, s => s.npcPrefab = npcPrefab);
        // spawnLoc is filled through Field after Add returns, while npcPrefab is set in the Add
        // callback.
        Field(spawning.GetComponent<NPCSpawningRegion>(), "spawnLoc", spawnPoints);

        GameObject animals = Make("AnimalSpawner", null, -10, -10);
        GameObject path = Make("Waypoints", animals.transform);
        // Local (i % 2 * 4, i / 2 * 4) with integer division gives (0, 0), (4, 0) and (0, 4),
        // under Waypoints at the spawner's (-10, -10).
        for (int i = 0; i < 3; i++) Add<Waypoint>(Area("Waypoint" + i, path.transform, i % 2 * 4, i / 2 * 4, 1, 1));
        AnimalSpawner spawner = Add<AnimalSpawner>(animals, a => a.animalName = AnimalName);
        // As with the NPC region, one field is set in the callback and another through Field.
        Field(spawner, "spawnChance", 0.5f);

        // The restaurant runs down the y axis. The door trigger is at -12 and a RestaurantDoor
        // marker at -20. Four NPC spawns sit at x = -3, -1, 1 and 3 on y = -22, and the EndDay
        // trigger is at -25.
        Add<RestaurantDoor>(Trigger("RestaurantDoorTrigger", null, 0, -12, 2, 1));
        Make("RestaurantDoor", null, 0, -20);
        for (int i = 0; i < 4; i++) Make("RestaurantNPCSpawn" + i, null, i * 2 - 3, -22);
        Add<EndDay>(Trigger("EndDay", null, 0, -25, 2, 1));

        // Two boats as 1 x 1 triggers at x = 15, one at y = 0 and one at y = 20.
        Add<BoatTeleportation>(Trigger("PlainsBoat", null, 15, 0, 1, 1));
        Add<BoatTeleportation>(Trigger("IceBoat", null, 15, 20, 1, 1));
        // The transition trigger at x = 12 carries a 60-second Ice Theme clip.
        Add<SceneTransition>(Trigger("SceneTransition", null, 12, 0, 1, 4), s => s.theme = Clip("Ice Theme", 60));
        // Intro matches the folder of the cutscene asset IntroCutscene registered in BuildPrefabs.
        Add<TriggerCutscene>(Trigger("TriggerCutscene", null, -12, -12, 1, 1), t => t.cutsceneName = "Intro");
    }

    /// <summary>
    /// Each tile gets a sprite and a 0.3 s clip, both named after the surface.
    /// </summary>
    private static SoundTile Tile(string surface) => new SoundTile { name = surface, sprite = new Sprite { name = surface }, clip = Clip(surface, 0.3f) };

    private static AudioClip[] Steps(string surface) => new[] { Clip(surface + " Step 1", 0.3f), Clip(surface + " Step 2", 0.3f) };

    private static void BuildCanvas(InventoryController playerInventory)
    {
        GameObject canvas = Make("Canvas");
        Add<Canvas>(canvas);
        Transform ui = canvas.transform;

        // The bar and the controller are linked both ways: the UIInventory gets the controller,
        // and the controller's invUI gets the UIInventory.
        playerInventory.invUI = Add<UIInventory>(Bar("InventoryBar", ui, 5), u => u.inventoryController = playerInventory);

        GameObject selector = Make("Selector", ui);
        Add<Image>(selector);
        // The selector's icon starts hidden.
        UIImage("Icon", selector.transform, false);
        Add<Selector>(selector);

        GameObject indicator = Make("ItemIndicator", ui);
        Add<Image>(indicator);
        UIText("Text", indicator.transform);
        Add<UIItemIndicator>(indicator);

        GameObject dialogue = Make("DialogueBox", ui);
        GameObject panel = Make("Panel", dialogue.transform);
        panel.SetActive(false);
        // Two objects are named Panel: the outer one starts hidden and holds the dialogue text,
        // and the inner one holds the speaker's portrait and name.
        GameObject speaker = Make("Panel", panel.transform);
        UIImage("Portrait", speaker.transform);
        UIText("Name", speaker.transform);
        UIText("Dialogue", panel.transform);
        Add<UIDialogue>(dialogue);

        GameObject tasting = Make("TastingPanel", ui);
        tasting.SetActive(false);
        // Tasting takes one slot and crafting three, each with a bar of the same size, linked both
        // ways like the player's inventory.
        TastingController taster = Add<TastingController>(tasting, t => t.InventorySize = 1);
        taster.invUI = Add<UIInventory>(Bar("TastingBar", tasting.transform, 1), u => u.inventoryController = taster);

        GameObject crafting = Make("CraftingWindow", ui);
        crafting.SetActive(false);
        CraftingController crafter = Add<CraftingController>(crafting, c => c.InventorySize = 3);
        crafter.invUI = Add<UIInventory>(Bar("CraftingBar", crafting.transform, 3), u => u.inventoryController = crafter);

        BuildJournal(ui);
        Make("PausePanel", ui).SetActive(false);
        // The fade panel starts fully transparent.
        UIImage("FadePanel", ui).color = Color.clear;
    }

    /// <summary>An inventory bar: Slot1 to SlotN, each with a hidden Icon.</summary>
    private static GameObject Bar(string name, Transform parent, int slots)
    {
        GameObject bar = Make(name, parent);
        // Slots are numbered from 1 and placed at x = 1 to N, each with a hidden Icon child and an
        // InventorySlot.
        for (int i = 1; i <= slots; i++)
        {
            GameObject slot = Make("Slot" + i, bar.transform, i, 0);
            UIImage("Icon", slot.transform, false);
            Add<InventorySlot>(slot);
        }
        return bar;
    }

    private static void BuildJournal(Transform ui)
    {
        GameObject journal = Make("JournalPanel", ui);
        // Built hidden, with its own AudioSource and a 0.3 s page-turn clip.
        journal.SetActive(false);
        Add<AudioSource>(journal);
        Add<UIJournal>(journal, j => j.turnPageSound = Clip("Page Turn", 0.3f));
        Transform background = Make("Background", journal.transform).transform;

        Transform tabs = Make("Tabs", background).transform;
        // Four tabs, each with an Active and an Inactive image, both left active here.
        foreach (string tab in new[] { "TabIngredient", "TabCharacters", "TabMap", "TabNotes" })
        {
            Transform t = Make(tab, tabs).transform;
            UIImage("Active", t);
            UIImage("Inactive", t);
        }

        Transform pages = Make("Pages", background).transform;
        GameObject ingredients = Make("PageIngredient", pages);
        Add<UIJournalIngredient>(ingredients, j =>
        {
            // The four biome groups made here are read again when the map page is built, so this
            // page has to be built first.
            j.IngredientItem = ingredientItem;
            j.Plains = Make("Plains", ingredients.transform);
            j.Forest = Make("Forest", ingredients.transform);
            j.Ice = Make("Ice", ingredients.transform);
            j.Desert = Make("Desert", ingredients.transform);
        });

        GameObject characters = Make("PageCharacters", pages);
        Add<UIJournalCharacters>(characters, j =>
        {
            j.CharacterItem = characterItem;
            // One template serves for both the main and the generic character entries.
            j.CharacterMainItem = characterItem;
            j.mainPanel = Make("Main", characters.transform);
            j.leftGenericPanel = Make("LeftGeneric", characters.transform);
            j.rightGenericPanel = Make("RightGeneric", characters.transform);
        });

        GameObject map = Make("PageMap", pages);
        // Biome adds a heading Text to each of these groups, which the ingredient page's callback
        // above has already filled in.
        UIJournalIngredient biomes = ingredients.GetComponent<UIJournalIngredient>();
        Add<UIJournalMap>(map, m =>
        {
            m.Unknown = new Sprite { name = "Unknown" };
            (m.Ice, m.iceText, m.iceDes, m.ingIce, m.ice) = Biome("Ice", map.transform, biomes.Ice);
            (m.Forest, m.forestText, m.forestDes, m.ingForest, m.forest) = Biome("Forest", map.transform, biomes.Forest);
            (m.Desert, m.desertText, m.desertDes, m.ingDesert, m.desert) = Biome("Desert", map.transform, biomes.Desert);
            (m.Plains, m.plainsText, m.plainsDes, m.ingPlains, m.plains) = Biome("Plains", map.transform, biomes.Plains);
        });

        GameObject notes = Make("PageNotes", pages);
        Add<UIJournalNotes>(notes, n =>
        {
            n.leftField = Add<InputField>(Make("Left", notes.transform));
            n.rightField = Add<InputField>(Make("Right", notes.transform));
        });

        // A Description text under the background, outside the pages.
        GameObject description = Make("Description", background);
        UIText("Text", description.transform);
    }

    /// <summary>A biome on the map page (image, title, text) and the heading of its ingredient list.</summary>
    private static (Image, Text, Text, Text, Sprite) Biome(string biome, Transform map, GameObject ingredientList) =>
        (UIImage(biome, map), UIText(biome + "Title", map), UIText(biome + "Text", map), Add<Text>(ingredientList), new Sprite { name = biome });

    private static void BuildFishing()
    {
        // The fishing scene is built around y = 100. The spawners are centred on it and are 6
        // high, the lure sits 2 above, the solid bottom bound 3.5 below and the pond-bound trigger
        // 3.5 above.
        const float pondY = 100;
        // The spawner at x = 4.5 gets direction Left, and the one at -4.5 gets Right.
        Fishing("FishSpawnerLeft", 4.5f, FishSpawner.SpawnDirection.Left);
        Fishing("FishSpawnerRight", -4.5f, FishSpawner.SpawnDirection.Right);

        GameObject lure = Area("Lure", null, 0, pondY + 2, 0.3f, 0.3f, "Lure", "Minigame");
        // The lure has no gravity but a drag of 2.
        Add<Rigidbody2D>(lure, rb => { rb.gravityScale = 0; rb.drag = 2; });
        Add<BoxCollider2D>(lure, c => c.size = new Vector2(0.3f, 0.3f));
        Add<Lure>(lure);

        Add<BoxCollider2D>(Make("Bottom Bound", null, 0, pondY - 3.5f), c => c.size = new Vector2(10, 1));
        Add<FishMinigameBound>(Trigger("Pond Bound", null, 0, pondY + 3.5f, 10, 1));

        GameObject camera = Make("Minigame Camera");
        Add<Camera>(camera);
        Add<MinigameCamera>(camera);

        // Each spawner is a 0.5 x 6 area with a trigger collider of the same size, at pondY.
        void Fishing(string name, float x, FishSpawner.SpawnDirection direction)
        {
            GameObject spawner = Area(name, null, x, pondY, 0.5f, 6);
            Add<BoxCollider2D>(spawner, c => { c.size = new Vector2(0.5f, 6); c.isTrigger = true; });
            Add<FishSpawner>(spawner, f => f.spawnDirection = direction);
        }
    }

    private static void BuildBugGame()
    {
        // The bug game is built around y = 200: an 8 x 6 field, with the hand controller at its
        // centre.
        const float fieldY = 200;
        Add<BugSpawning>(Area("BugField", null, 0, fieldY, 8, 6));

        GameObject controller = Make("HandController", null, 0, fieldY);
        Add<Rigidbody2D>(controller, rb => rb.gravityScale = 0);
        Add<BoxCollider2D>(controller, c => { c.size = new Vector2(0.5f, 0.5f); c.isTrigger = true; });
        Add<AudioSource>(controller);
        // Both hands get six fingers in the same order, thumb out, thumb in, then the four others;
        // only the names and the z differ.
        Hand("ShadowHand", controller.transform, 0, "thumbs(out)", "thumbs(in)", "pointers", "middles", "rings", "pinkys");
        Hand("Hand", controller.transform, -10, "thumb(out)", "thumb(in)", "pointer", "middle", "ring", "pinky");
        Add<BugHandControl>(controller);
    }

    /// <summary>A hand at a height (z) with its finger sprites; the closed thumb starts hidden.</summary>
    private static void Hand(string name, Transform parent, float z, params string[] fingers)
    {
        // Each hand is tagged with its own name, ShadowHand or Hand.
        GameObject hand = Make(name, parent, tag: name);
        // Make has left the hand at local zero under the controller; adding z afterwards moves it
        // in z only.
        hand.transform.position += new Vector3(0, 0, z);
        foreach (string finger in fingers)
            Make(finger, hand.transform).SetActive(finger != fingers[1]);
    }
    #endregion
}
