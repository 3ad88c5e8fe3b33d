/*
 * Spawns minigame bugs at random spots inside this object's sprite. Awake publishes the sprite
 * renderer through the static sr, which BugMovement and BugHandControl read for bounds. The
 * coroutine holds spawning off for MinigameRegion.GameLoadBuffer seconds. After that, Update tries
 * a spawn every spawnRate seconds while the count is under maxBug and the hand has not paused
 * spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BugSpawning : MonoBehaviour
{
    public static bool bugCaught = false;
    public static bool pauseSpawning = false;

    public static bool inPlains = true;
    static string[] bugPlains;
    static string[] bugDesert;
    static string[] bugs;


    [Tooltip("Spawns every x seconds")]
    public int spawnRate = 5;
    public int maxBug = 10;
    public static Vector2 maxBounds, minBounds;
    public static int bugNumber;
    float time;
    private bool loading = true;

    public static SpriteRenderer sr;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        // So the lower lures do not go over bugs
        sr.sortingOrder = 0;
    }

    void Start()
    {
        StartCoroutine(bugSpawning());
        // bugNumber is shared: it is raised here and lowered when a bug expires or is taken by the
        // hand.
        bugNumber = 0;
        maxBounds = sr.bounds.max;
        minBounds = sr.bounds.min;
    }


    IEnumerator bugSpawning()
    {
        while (loading)
        {
            yield return new WaitForSeconds(MinigameRegion.GameLoadBuffer);
            loading = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Waits out the load buffer; the count stays at most maxBug, with an attempt every
        // spawnRate seconds.
        if (Time.time >= time && bugNumber < maxBug && !pauseSpawning && !loading)
        {
            // Each attempt has a 90% chance, and a miss still waits the full spawnRate before the
            // next try.
            if (Random.value < .9f)
            {
                SpawnBug();
                bugNumber++;
            }

            time = Time.time + spawnRate;
        }
    }

    void SpawnBug()
    {
        GameObject obj;
        // Chooses from the list set through ChangeBugs, which must be set before the first spawn.
        obj = Resource.CreateResource(bugs[Random.Range(0, bugs.Length)]); 

        obj.AddComponent<BugMovement>();
        obj.AddComponent<CircleCollider2D>();
        obj.AddComponent<AudioSource>();
        Animator anim = obj.AddComponent<Animator>();
        anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Items/WorldIngredients/Bugs/" + Ingredient.GetFileName(obj.GetComponent<Resource>().ID));

        obj.layer = 11;
        obj.transform.position = new Vector2(Random.Range(minBounds.x, maxBounds.x), Random.Range(minBounds.y, maxBounds.y));
    }

    public static void ChangeBugs(string[] bugs)
    {
        BugSpawning.bugs = bugs;
    }
}
