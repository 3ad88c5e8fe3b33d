/*
 * Runs the fishing minigame's spawner. After the load buffer it loops, and every spawnRate seconds
 * it adds either a fish, if fewer than MaxFishCount are alive, or a piece of drifting debris. Each
 * fish is built at runtime from a random name in the static fishes list. It is given physics,
 * animation and a detection-zone child, then a behaviour class picked by its tier. FishCount is
 * shared static state: it rises here and falls in this trigger, in FishMinigameBound and when a
 * fish finishes retreating.
 */
using System.Collections;
using UnityEngine;

public class FishSpawner : MonoBehaviour
{
    public enum SpawnDirection { Left, Right }

    /// <summary>
    /// Filled by the region that starts the minigame before the scene loads; every spawner reads
    /// the same static value.
    /// </summary>
    [Tooltip("Input strings for the name of each object you'd like to spawn in this pool.")]
    public static string[] fishes;

    [Tooltip("Spawns every x seconds")]
    public int spawnRate = 5;
    public int minFishSpeed = 1;
    public int maxFishSpeed = 3;
    [Header("Fish Spawn Settings")]
    public SpawnDirection spawnDirection;
    public static int MaxFishCount = 4;
    /// <summary>
    /// Counts live fish, not debris. Being static, it would carry over between scene loads, which
    /// is why Start resets it.
    /// </summary>
    public static int FishCount = 0;


    private const string DebrisPath = "Prefabs/Debris";
    private bool fishCaught;
    private SpriteRenderer sr;
///<summary>
///start coroutine FishSpawning
///</summary>
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        StartCoroutine(FishSpawning());
        // Hidden but keeps its sprite, whose bounds give the spawn heights.
        sr.color = Color.clear;
        FishCount = 0;
    }

    private IEnumerator FishSpawning()
    {
        yield return new WaitForSeconds(MinigameRegion.GameLoadBuffer);

        while (!fishCaught)
        {
            // About nine draws in ten try a fish, and at the cap that turn spawns nothing. Debris,
            // in the other tenth, is never capped.
            if (Random.value < 0.9f)
            {
                if (FishCount < MaxFishCount)
                {
                    FishCount++;
                    SpawnFood();
                }
            }
            else
            {
                SpawnDebris();
            }

            yield return new WaitForSeconds(spawnRate);
        }
    }

    private void SpawnFood()
    {
            // With no list supplied, the spawner falls back to a single fish name.
            if (fishes == null)
            {
                fishes = new string[] { "Desert_SandFish" };
            }
            Vector2 max = sr.bounds.max;
            Vector2 min = sr.bounds.min;

            int fish = Ingredient.GetIDByName(fishes[Random.Range(0, fishes.Length)]);

            GameObject newFish = Resource.CreateResource(fish);
            newFish.tag = "Item";
            newFish.layer = LayerMask.NameToLayer("Minigame");
            newFish.GetComponent<SpriteRenderer>().sortingLayerName = "Minigame";

            // The Rigidbody2D and the detection-zone child are added before the behaviour, since
            // adding a component runs its Awake at once and FishBehavior.Awake reads both.
            var newRigidbody = newFish.AddComponent<Rigidbody2D>();
            newRigidbody.gravityScale = 0f;

            //If spawn direction is right, then rotate the fish inside the pond.
            if (spawnDirection == SpawnDirection.Right)
            {
                // At 180 degrees the fish's -right axis, along which the behaviours push, points
                // toward positive x.
                newRigidbody.rotation = 180f;
            }

            Animator anim = newFish.AddComponent<Animator>();
            RuntimeAnimatorController animCont = Resources.Load<RuntimeAnimatorController>("Items/WorldIngredients/Fish/" + Ingredient.GetFileName(fish));
            anim.runtimeAnimatorController = animCont;

            GameObject detectionZone = new GameObject("Detection Zone");
            detectionZone.transform.parent = newFish.transform;
            detectionZone.layer = LayerMask.NameToLayer("Minigame");
            CircleCollider2D cc = detectionZone.AddComponent<CircleCollider2D>();
            cc.isTrigger = true;
            Fish FishModel = (Fish)newFish.GetComponent<Resource>().GetIngredient();
            cc.radius = FishModel.Range;
            cc.offset = new Vector2(-sr.size.x / 2, 0f);

            //Spawn new fish FishBehavior script depending on the fish's model
            float randY = Random.Range(min.y + 0.4f, max.y - 0.4f);
            // Fish start just outside the spawner's sprite edge: a sprite 8 wide gives an offset
            // of 4.3, negated for Left. Heights stay 0.4 inside the bounds, so bounds from -3 to 3
            // give -2.6 to 2.6.
            float xOffset = (sr.size.x / 2) + 0.3f;

            if (spawnDirection == SpawnDirection.Left)
            {
                xOffset = -xOffset;
            }

            Vector3 spawnPosition = new Vector2(transform.position.x + xOffset, randY);
            newFish.transform.position = spawnPosition;

            FishBehavior newFishBehavior;

            // Any tier other than Low or Medium gets the hard behaviour.
            if (FishModel.Tier == IngredientTier.Low)
            {
                newFishBehavior = newFish.AddComponent<EasyFishBehavior>();
            }
            else if (FishModel.Tier == IngredientTier.Medium)
            {
                newFishBehavior = newFish.AddComponent<MediumFishBehavior>();
            }
            else
            {
                newFishBehavior = newFish.AddComponent<HardFishBehavior>();
            }

            // Integer Random.Range excludes the top, so the defaults 1 and 3 give a speed of 1 or
            // 2. Both values are set before the fish's first Update reads them.
            newFishBehavior.speed = Random.Range(minFishSpeed, maxFishSpeed);
            newFishBehavior.direction = spawnDirection;

    }

    private void SpawnDebris()
    {
        Vector2 max = sr.bounds.max;
        Vector2 min = sr.bounds.min;
        // Loads every prefab under the debris folder on each call and picks one at random.
        Object[] debriPrefabs = Resources.LoadAll(DebrisPath);
        GameObject debris = Instantiate(debriPrefabs[Random.Range(0, debriPrefabs.Length)] as GameObject);
        Debris debrisComponent = debris.GetComponent<Debris>();
        debrisComponent.direction = spawnDirection;
        debrisComponent.StartMoving();
        float randY = Random.Range(min.y + 0.4f, max.y - 0.4f);
        float xOffset = (debris.GetComponent<SpriteRenderer>().size.x / 2) + 0.3f;

        if (spawnDirection == SpawnDirection.Left)
        {
            xOffset = -xOffset;
        }

        Vector2 spawnPosition = new Vector2(transform.position.x + xOffset, randY);
        debris.transform.position = spawnPosition;
    }
///<summary>
/// Destroys items that reach the spawner and decreases FishCount
///</summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        var collider = collision.gameObject;
        if (collider.tag == "Item")
        {
            Destroy(collider);
            FishCount--;
        }
    }
}
