/*
 * Plays fishing and bug catching end to end, starting from the player's Interact in Main, by
 * setting axes, keys and buttons on the host and running frames. Trigger and collision messages
 * are sent by hand where physics would deliver them. A fixed seed, set after SaveAndLoad has
 * generated its data, makes the fish, debris and bugs of a run repeatable. Most waits go through
 * Until with a frame budget, so a state that never arrives fails an assertion instead of hanging.
 * The theories try each way a fish or bug can end: caught, scared, escaped, squished or gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Fishing and bug catching, from the player's Interact in Main into the minigame scene and back.</summary>
public class MinigameTests : GameTest
{
    /// <summary>The grip each bug group needs, as the player holds it with Space.</summary>
    private static readonly Dictionary<string, string> Grip = new Dictionary<string, string>
    {
        ["Butterfly"] = "U", ["Small Beetle"] = "UI", ["Medium Beetle"] = "UIO", ["Walking Stick"] = "UIOP"
    };

    /// <summary>
    /// Keys, axes and buttons are host state that outlives a test, so every one these tests may
    /// leave held is released before the base check for logged errors.
    /// </summary>
    public override void Dispose()
    {
        Hold("UIOP", false);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
        Host.SetButton("Interact", false);
        base.Dispose();
    }

    #region Helpers
    /// <summary>Runs frames until the condition holds; false if it never did.</summary>
    private static bool Until(Func<bool> done, int frames)
    {
        // The condition is checked only after each frame, so even a condition that is already true
        // costs one frame; with a budget of 0 the result is false and no frame runs.
        for (int i = 0; i < frames; i++)
        {
            Scenes.Frames(1);
            if (done()) return true;
        }
        return false;
    }

    /// <summary>
    /// An unknown name gives a Scene with no data, whose isLoaded is false, so this returns false
    /// rather than throwing.
    /// </summary>
    private static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;

    /// <summary>
    /// The name of the first clip on layer 0 of the player's Animator, for example FishDown while
    /// casting and Idle afterwards.
    /// </summary>
    private static string PlayerClip => Player.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name;

    /// <summary>
    /// The minigames switch both scripts off while they run, so control is back only when both are
    /// enabled again.
    /// </summary>
    private static bool PlayerInControl => Player.GetComponent<InteractionScript>().enabled && Player.GetComponent<PlayerMovement>().enabled;

    private static GameObject Lure => GameObject.Find("Lure");

    /// <summary>Seeds the random numbers for a repeatable run.</summary>
    private static void Seed(int seed)
    {
        // SaveAndLoad generates its first data from the same numbers, so that happens before.
        _ = SaveAndLoad.data;
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>Loads Main with the player on the shore facing the water.</summary>
    private static void StandAtTheWater(int seed)
    {
        // A region of an earlier Main that the player never left would still be subscribed.
        typeof(InteractionScript).GetField("OnFishStart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // The seed is set before Main loads, so everything Main and the minigame draw from the
        // random numbers follows from it.
        Seed(seed);
        LoadMain();
        Player.transform.position = new Vector3(0, 7, 0);
        // The facing is set directly rather than by walking, so no frames pass before the cast.
        Player.GetComponent<PlayerMovement>().dir = PlayerMovement.direction.UP;
    }

    /// <summary>Walks into the fishing region, casts and waits until the minigame scene is loaded.</summary>
    private static void Cast(int seed)
    {
        StandAtTheWater(seed);
        // The region's trigger is entered by hand; Interact then casts, and the minigame scene
        // gets up to 60 frames to load.
        Enter(GameObject.Find("FishingRegion"), Player);
        Scenes.Press("Interact");
        Assert.True(Until(() => Loaded("FishingMinigame"), 60));
    }

    /// <summary>Waits for the first fish and lets it start swimming; a fish ignores the lure until then.</summary>
    private static FishBehavior FirstFish()
    {
        // The spawner gets up to 200 frames for its first fish.
        Assert.True(Until(() => Find<FishBehavior>() != null, 200));
        Scenes.Frames(1);
        return Find<FishBehavior>();
    }

    /// <summary>Interacts at the bug region (its own list, or only the bug named) and waits for a bug.</summary>
    private static GameObject StartBugGame(int seed, string only = null)
    {
        Seed(seed);
        LoadMain();
        if (only != null) GameObject.Find("BugRegion").GetComponent<MinigameRegion>().Ingredients = new[] { only };
        // (-6, 0, 0) facing left is where the player reaches the bug region in Main.
        Player.transform.position = new Vector3(-6, 0, 0);
        Player.GetComponent<PlayerMovement>().dir = PlayerMovement.direction.LEFT;
        Scenes.Press("Interact");
        // Up to 300 frames for the first bug, then one frame so it has started moving.
        Assert.True(Until(() => Find<BugMovement>() != null, 300));
        Scenes.Frames(1);
        return Find<BugMovement>().gameObject;
    }

    /// <summary>Holds or releases Space with the finger keys given.</summary>
    private static void Hold(string keys, bool held)
    {
        Host.SetKey(KeyCode.Space, held);
        // Each letter is parsed as a KeyCode name, so UIOP sets U, I, O and P; an empty string
        // sets Space alone.
        foreach (char key in keys) Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), key.ToString()), held);
    }

    private static bool Touching(GameObject a, GameObject b)
    {
        Bounds p = a.GetComponent<SpriteRenderer>().bounds, q = b.GetComponent<SpriteRenderer>().bounds;
        // An axis-aligned overlap of the two sprites' bounds; edges that only meet count, for
        // example p.max.x 2 and q.min.x 2.
        return p.min.x <= q.max.x && q.min.x <= p.max.x && p.min.y <= q.max.y && q.min.y <= p.max.y;
    }
    #endregion

    #region Fishing
    [Fact]
    public void CastingInAFishingRegionCatchesAFishOfItsPoolAndGivesControlBack()
    {
        Cast(1);
        // During the cast the player plays FishDown and both control scripts are off.
        Assert.Equal("FishDown", PlayerClip);
        Assert.False(Player.GetComponent<InteractionScript>().enabled);
        Assert.False(Player.GetComponent<PlayerMovement>().enabled);
        FishBehavior fish = FirstFish();
        Assert.Equal("FishingMinigame", SceneManager.GetActiveScene().name);
        // The minigame camera sits exactly at the player's position, z included.
        Assert.Equal(Player.transform.position, GameObject.Find("Minigame Camera").transform.position);
        string caught = fish.GetComponent<Resource>().GetIngredient().FileName;
        // The caught fish must come from the Plains pool.
        Assert.Contains(caught, FishingPool.GetPool(FishingPoolType.PlainsPool));

        // The resting lure enters the fish's detection zone; the bite tints the lure.
        float contact = Time.time;
        fish.SendMessage("OnTriggerEnter2D", Lure.GetComponent<Collider2D>());
        SpriteRenderer bobber = Lure.GetComponent<SpriteRenderer>();
        // A red channel of 0 is the bite tint; up to 1000 frames are allowed for it.
        Assert.True(Until(() => bobber.color.r == 0, 1000));
        // The bite must come no sooner than two of the fish's interest intervals after contact.
        Assert.True(Time.time - contact >= 2 * fish.InterestInterval);
        // Holding Interact for two frames reels the biting fish in.
        Host.SetButton("Interact", true);
        Scenes.Frames(2);

        Assert.Equal(caught, Names(Inventory)[0]);
        Assert.False(Loaded("FishingMinigame"));
        Assert.Equal("Idle", PlayerClip);
        Assert.True(PlayerInControl);
    }

    [Fact]
    public void InteractAgainWhileCastingCastsOnce()
    {
        StandAtTheWater(1);
        Enter(GameObject.Find("FishingRegion"), Player);
        Scenes.Press("Interact");
        Scenes.Frames(10);
        // A second Interact ten frames into the cast must not cast again: after 100 frames the
        // minigame is loaded with exactly one Lure.
        Scenes.Press("Interact");
        Scenes.Frames(100);

        Assert.True(Loaded("FishingMinigame"));
        Assert.Single(Object.FindObjectsOfType<Lure>());
    }

    [Fact]
    public void InteractAtTheWaterAfterLeavingTheRegionOnlySaysSo()
    {
        StandAtTheWater(1);
        GameObject region = GameObject.Find("FishingRegion");
        Enter(region, Player);
        // The exit is sent right after the entry, so the player is outside the region when
        // Interact is pressed.
        region.SendMessage("OnTriggerExit2D", Player.GetComponent<Collider2D>());
        var said = new StringWriter();
        TextWriter console = Console.Out;
        // Everything written to Console during the press and the 60 frames is captured; the
        // finally puts the previous writer back even when something throws.
        Console.SetOut(said);
        try
        {
            Scenes.Press("Interact");
            Scenes.Frames(60);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("Not in a Fishing Zone", said.ToString());
        Assert.False(Loaded("FishingMinigame"));
        Assert.Equal("Idle", PlayerClip);
        Assert.True(PlayerInControl);
    }

    [Theory]
    [InlineData("fast lure")]
    [InlineData("fast lure stays")]
    [InlineData("lure leaves")]
    [InlineData("lure comes back")]
    [InlineData("missed bite")]
    public void AScaredFishFadesAwayAndIsCountedOff(string cause)
    {
        Cast(1);
        FishBehavior fish = FirstFish();
        float difficulty = ((Fish)fish.GetComponent<Resource>().GetIngredient()).Difficulty;
        Collider2D lure = Lure.GetComponent<Collider2D>();
        // For both fast-lure causes the lure is pulled down until its speed exceeds the fish's
        // Difficulty value, before it enters the zone.
        if (cause.StartsWith("fast lure"))
        {
            Host.SetAxis("Vertical", -1);
            Assert.True(Until(() => lure.GetComponent<Rigidbody2D>().velocity.magnitude > difficulty, 200));
        }
        fish.SendMessage("OnTriggerEnter2D", lure);
        // The fast lure stays in the zone for a few physics steps, then leaves.
        for (int i = 0; i < 5 && cause == "fast lure stays"; i++)
        {
            // The loop condition also tests the cause, so this runs only for fast lure stays,
            // sending the stay message on each of five frames.
            Scenes.Frames(1);
            fish.SendMessage("OnTriggerStay2D", lure);
        }
        Host.SetAxis("Vertical", 0);
        // fast lure and missed bite leave the lure in the zone; the other causes take it out, and
        // lure comes back then puts it in again.
        if (cause != "fast lure" && cause != "missed bite") fish.SendMessage("OnTriggerExit2D", lure);
        if (cause == "lure comes back") fish.SendMessage("OnTriggerEnter2D", lure);
        // A missed bite: the tint must appear and go back to white while Interact is never
        // pressed.
        if (cause == "missed bite")
        {
            SpriteRenderer bobber = lure.GetComponent<SpriteRenderer>();
            Assert.True(Until(() => bobber.color.r == 0, 1000));
            Assert.True(Until(() => bobber.color.Equals(Color.white), 100));
        }

        // It turns away at once (it swims toward its -right) and fades out over about three seconds.
        SpriteRenderer scales = fish.GetComponent<SpriteRenderer>();
        // One frame is enough for the fade to have begun.
        Scenes.Frames(1);
        Assert.True(scales.color.a < 1);
        Vector3 heading = fish.transform.right, toLure = Lure.transform.position - fish.transform.position;
        // A positive 2D dot product means it heads away from the lure; with right (1, 0) and the
        // lure 3 units to that side it is 3.
        Assert.True(heading.x * toLure.x + heading.y * toLure.y > 0);
        float from = Time.time;
        float alpha = 1;
        int count = FishSpawner.FishCount;
        // The loop keeps alpha and FishCount from the last frame the fish was alive, bounded at
        // 200 frames, so the checks below compare against the values just before it was destroyed.
        for (int i = 0; i < 200 && fish; i++)
        {
            alpha = scales.color.a;
            count = FishSpawner.FishCount;
            Scenes.Frames(1);
        }

        Assert.False(fish);
        Assert.True(Time.time - from > 2.5f);
        Assert.True(alpha <= 0);
        // Destroying the fish must lower FishCount by exactly one, and a scared fish must neither
        // go into the inventory nor end the minigame.
        Assert.Equal(count - 1, FishSpawner.FishCount);
        Assert.All(Names(Inventory), Assert.Null);
        Assert.True(Loaded("FishingMinigame"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AFishLeavingThePondIsRemovedAndCountedOff(bool atTheOtherSide)
    {
        Cast(1);
        FishBehavior fish = FirstFish();
        // Its body collider comes a few seconds after the spawn.
        Assert.True(Until(() => fish.GetComponent<BoxCollider2D>() != null, 200));
        // Pond Bound is the near edge; otherwise a fish whose direction is Left is sent into
        // FishSpawnerRight, and any other into FishSpawnerLeft.
        string bound = !atTheOtherSide ? "Pond Bound" : fish.direction == FishSpawner.SpawnDirection.Left ? "FishSpawnerRight" : "FishSpawnerLeft";
        int count = FishSpawner.FishCount;
        Enter(GameObject.Find(bound), fish.gameObject);
        Scenes.Frames(1);

        Assert.False(fish);
        Assert.Equal(count - 1, FishSpawner.FishCount);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ReelingToTheBottomOrHittingDebrisEndsWithNothingCaught(bool debris)
    {
        Cast(3);
        GameObject lure = Lure;
        if (debris)
        {
            Assert.True(Until(() => Find<Debris>() != null, 200));
            GameObject log = Find<Debris>().gameObject;
            // Waits until the log's sprite overlaps the lure's, then delivers their collision by
            // hand.
            Assert.True(Until(() => Touching(log, lure), 300));
            log.SendMessage("OnCollisionEnter2D", new Collision2D(lure.GetComponent<Collider2D>()));
        }
        else
        {
            Scenes.Frames(1);
            // The last AudioSource holding the FishReelIn clip is taken as the reel sound.
            AudioSource reel = Object.FindObjectsOfType<AudioSource>().Last(s => s.clip != null && s.clip.name == "FishReelIn");
            Host.SetAxis("Vertical", 1);
            // Reeling up for 20 frames must stop the lure at exactly y 102 with no reel sound.
            Scenes.Frames(20);
            Assert.Equal(102, lure.transform.position.y);
            Assert.False(reel.isPlaying);
            Host.SetAxis("Vertical", -1);
            // Lowering until the lure's sprite bottom reaches y 97 or below must play the reel
            // sound; the hit on Bottom Bound is then sent by hand.
            Assert.True(Until(() => lure.GetComponent<SpriteRenderer>().bounds.min.y <= 97, 600));
            Assert.True(reel.isPlaying);
            lure.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Bottom Bound").GetComponent<Collider2D>()));
        }
        Scenes.Frames(1);

        Assert.False(Loaded("FishingMinigame"));
        Assert.All(Names(Inventory), Assert.Null);
        Assert.Equal("Idle", PlayerClip);
        Assert.True(PlayerInControl);
    }

    [Fact]
    public void EveryNameInEveryFishingPoolIsAFish()
    {
        // Every FishingPoolType value is checked, and each name in its pool must resolve through
        // its ID to a Fish ingredient.
        foreach (FishingPoolType pool in Enum.GetValues(typeof(FishingPoolType)))
            Assert.All(FishingPool.GetPool(pool), name => Assert.IsType<Fish>(Ingredient.GetIngredient(Ingredient.GetIDByName(name))));
    }

    [Theory]
    [InlineData("Plains_PeacefulPike", IngredientTier.Low, typeof(EasyFishBehavior), 0.75f, 0.9f)]
    [InlineData("Plains_RainbowTrout", IngredientTier.Medium, typeof(MediumFishBehavior), 0.5f, 0.8f)]
    [InlineData("Desert_SandFish", IngredientTier.High, typeof(HardFishBehavior), 0.25f, 0.4f)]
    public void AFishsTierSetsItsBehaviourBiteTimeAndDifficulty(string name, IngredientTier tier, Type behaviour, float biteTime, float difficulty)
    {
        Cast(1);
        // The pond is stocked with this fish alone before the first spawn.
        FishSpawner.fishes = new[] { name };
        FishBehavior fish = FirstFish();
        var model = (Fish)fish.GetComponent<Resource>().GetIngredient();

        Assert.Equal(name, model.FileName);
        Assert.Equal(tier, model.Tier);
        // xUnit's IsType checks the exact runtime type, so a subclass of the expected behaviour
        // fails.
        Assert.IsType(behaviour, fish);
        // Float equality is exact here, so the InlineData values must equal the values the code
        // sets.
        Assert.Equal(biteTime, fish.biteTime);
        Assert.Equal(difficulty, model.Difficulty);
    }
    #endregion

    #region Bug catching
    [Fact]
    public void InteractAtABugRegionCatchesABugWithItsGripAndGivesControlBack()
    {
        GameObject bug = StartBugGame(2);
        Assert.True(Loaded("BugGrabberGame"));
        Assert.False(Player.GetComponent<InteractionScript>().enabled);
        // The bug object is named by its ingredient's display Name, which must belong to one of
        // Scenes.BugNames.
        Assert.Contains(bug.name, Scenes.BugNames.Select(n => Ingredient.GetIngredient(n).Name));
        // The file name is kept because the inventory reports file names.
        string caught = Ingredient.GetFileName(bug.GetComponent<Resource>().ID);
        Vector3 from = bug.transform.position;
        Scenes.Frames(10);
        Assert.NotEqual(from, bug.transform.position);

        GameObject hand = GameObject.Find("HandController");
        Bounds field = GameObject.Find("BugField").GetComponent<SpriteRenderer>().bounds;
        Host.SetAxis("Horizontal", 1);
        Scenes.Frames(100);
        // After 100 frames of holding right, the hand must rest one unit past the field's right
        // edge, compared to 3 decimal places.
        Assert.Equal(field.max.x + 1, hand.transform.position.x, 3);
        // The player steers the hand over the bug.
        Assert.True(Until(() =>
        {
            Vector2 to = bug.transform.position - hand.transform.position;
            // Each axis steers by the sign of its gap and stops within 0.1; the hand counts as
            // over the bug within 0.2.
            Host.SetAxis("Horizontal", Math.Abs(to.x) < 0.1f ? 0 : Math.Sign(to.x));
            Host.SetAxis("Vertical", Math.Abs(to.y) < 0.1f ? 0 : Math.Sign(to.y));
            return to.magnitude < 0.2f;
        }, 500));
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
        // The grip is looked up by the bug's name; a Small Beetle, for example, holds Space, U and
        // I.
        Hold(Grip[bug.name], true);
        Scenes.Frames(1);
        // The hand's contact with the bug is delivered one frame after the keys go down.
        hand.SendMessage("OnTriggerStay2D", bug.GetComponent<Collider2D>());

        Assert.True(Until(() => !Loaded("BugGrabberGame"), 200));
        Assert.Equal(caught, Names(Inventory)[0]);
        Assert.True(PlayerInControl);
    }

    [Theory]
    [InlineData("Forest_Butterfly", "U", "keep")]
    [InlineData("Forest_Butterfly", "UI", "squish")]
    [InlineData("Forest_SmallBeetle", "U", "escape")]
    [InlineData("Forest_SmallBeetle", "UI", "keep")]
    [InlineData("Forest_SmallBeetle", "UIO", "squish")]
    [InlineData("Forest_MediumBeetle", "UI", "escape")]
    [InlineData("Forest_MediumBeetle", "UIO", "keep")]
    [InlineData("Forest_MediumBeetle", "UIOP", "squish")]
    [InlineData("Forest_WalkingStick", "UIO", "escape")]
    [InlineData("Forest_WalkingStick", "UIOP", "keep")]
    [InlineData("Forest_WalkingStick", "", "nothing")]
    public void TheGripKeepsSquishesOrLetsTheBugEscape(string name, string keys, string outcome)
    {
        // Each group is tried with one finger fewer than its grip (escape), its own grip (keep)
        // and one more (squish); a walking stick grabbed with no fingers gives nothing.
        GameObject bug = StartBugGame(1, name);
        BugHandControl hand = Find<BugHandControl>();
        Vector3 shadow = hand.shadow.transform.localScale;
        Hold(keys, true);
        Scenes.Frames(1);
        hand.SendMessage("OnTriggerStay2D", bug.GetComponent<Collider2D>());
        Scenes.Frames(1);
        // The bug count is read before the hand lifts, to compare once the bug is gone.
        int bugs = BugSpawning.bugNumber;
        Assert.True(Until(() => !hand.handDown, 100));
        // Each held key closes a finger, so the number of inactive finger objects must equal the
        // number of keys held.
        int closed = new[] { hand.pointer, hand.middle, hand.ring, hand.pinky }.Count(finger => !finger.activeSelf);
        Scenes.Frames(1);
        // Whether the bug still exists one frame after the hand lifts; this must be true only for
        // escape and nothing.
        bool runsOff = bug;
        // The name of the clip on the hand's AudioSource, or null if it has none.
        string sound = hand.GetComponent<AudioSource>().clip?.name;
        bool gone = Until(() => !bug, 200);
        int left = BugSpawning.bugNumber;
        // Sixty more frames pass before the scene is checked: only keep ends the bug game.
        Scenes.Frames(60);

        Assert.Equal(keys.Length, closed);
        // The hand's shadow must be back at the scale it had before the grab.
        Assert.Equal(shadow, hand.shadow.transform.localScale);
        Assert.Equal(outcome == "escape" || outcome == "nothing", runsOff);
        Assert.Equal(outcome == "squish" ? "squish bug" : outcome == "escape" ? "bug running" : null, sound);
        Assert.Equal(outcome != "nothing", gone);
        if (gone) Assert.Equal(bugs - 1, left);
        Assert.Equal(outcome == "keep" ? name : null, Names(Inventory)[0]);
        Assert.Equal(outcome != "keep", Loaded("BugGrabberGame"));
    }

    [Theory]
    [InlineData("Forest_Butterfly", 4, 15)]
    [InlineData("Forest_SmallBeetle", 3, 25)]
    [InlineData("Forest_MediumBeetle", 2, 30)]
    [InlineData("Forest_WalkingStick", 1, 30)]
    public void ABugWandersTheFieldAtItsGroupsSpeedUntilItsLifetimeEnds(string name, float speed, float lifetime)
    {
        GameObject bug = StartBugGame(1, name);
        Bounds field = GameObject.Find("BugField").GetComponent<SpriteRenderer>().bounds;
        // Speed and lifetime come from the InlineData, for example 4 and 15 seconds for the
        // butterfly.
        Assert.Equal(speed, bug.GetComponent<BugMovement>().speed);
        float born = Time.time;
        // Runs until the bug is destroyed or a second past its lifetime; on each frame it must lie
        // inside the field and face along its velocity, with transform.up within 0.01 of the unit
        // heading.
        while (bug && Time.time - born < lifetime + 1)
        {
            Vector3 at = bug.transform.position;
            Assert.InRange(at.x, field.min.x, field.max.x);
            Assert.InRange(at.y, field.min.y, field.max.y);
            Vector2 heading = bug.GetComponent<Rigidbody2D>().velocity.normalized;
            Assert.True(Vector2.Distance(bug.transform.up, heading) < 0.01f);
            Scenes.Frames(1);
        }

        Assert.False(bug);
        // It must be destroyed within 0.1 seconds of its lifetime.
        Assert.InRange(Time.time - born, lifetime - 0.1f, lifetime + 0.1f);
        // After a bug dies, bugNumber must match the number of live BugMovement objects.
        Assert.Equal(Object.FindObjectsOfType<BugMovement>().Length, BugSpawning.bugNumber);
    }
    #endregion
}
