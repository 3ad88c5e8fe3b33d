/*
 * Spawns an animal prefab on some new days and sends it along one of its waypoint routes. OnEnable
 * and OnDisable tie SpawnCheck to DayController.OnNewDay. Awake collects child objects whose names
 * contain "Waypoints" into paths. SpawnAnimal loads the prefab from Resources, picks a random
 * route and passes that route's child positions to the animal's AnimalBehavior.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalSpawner : MonoBehaviour
{
    public string animalName;

    [Tooltip("The chance from 0-1 to spawn each day.")]
    [SerializeField] private float spawnChance;

    private const string resourceLocation = "Prefabs/Ingredients/Animals/";

    //list of standing waypoints that an animal can go to
    private List<GameObject> paths = new List<GameObject>();

    private void OnEnable()
    {
        DayController.OnNewDay += SpawnCheck;
    }

    private void OnDisable()
    {
        DayController.OnNewDay -= SpawnCheck;
    }

    private void Awake()
    {
        GetPaths();
    }

    private void SpawnCheck()
    {
        if (Random.value < spawnChance)
        {
            SpawnAnimal();
        }
    }

    private void SpawnAnimal()
    {
        GameObject animalObj = Instantiate(Resources.Load<GameObject>(resourceLocation + Ingredient.GetFileName(Ingredient.GetIDByName(animalName))));
        
        // Needs at least one waypoint route; the integer range excludes its top, so 3 routes give
        // index 0, 1 or 2.
        Transform pathObj = paths[Random.Range(0, paths.Count)].transform;
        
        Vector2[] waypoints = new Vector2[pathObj.childCount];

        for (int i = 0; i < pathObj.childCount; i++)
        {
            waypoints[i] = pathObj.GetChild(i).transform.position;
        }

        // A missing AnimalBehavior or a route with no children throws here, and the error is
        // logged; the animal then stays at its prefab position and is not parented.
        try
        {
            animalObj.GetComponent<AnimalBehavior>().SetWaypoints(waypoints);
            animalObj.transform.position = waypoints[0];
            animalObj.transform.SetParent(transform);
        }
        catch (System.Exception e)
        {
            Debug.Log($"Error caught for animal {animalName}: {e}");
        }
    }

    private void GetPaths()
    {
        //search for standing waypoints gameobjects
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            if (go.name.Contains("Waypoints"))
            {
                paths.Add(go);
            }
        }
    }
}
