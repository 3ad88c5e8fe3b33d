/*
 * Scatters ingredients once, when the region wakes. spawnRatePerDay times, it picks a random name
 * from resources, instantiates that prefab as a child, and tries random points inside the sprite's
 * bounds until one is free of colliders.
 */
using UnityEngine;

public class FoodSpawningRegion : MonoBehaviour
{
    public int spawnRatePerDay;
    public string[] resources;

    private const string INGREDIENT_PATH = "Prefabs/Ingredients/";
    private const int MAX_SPAWN_ATTEMPTS = 100;
    private SpriteRenderer sr;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        SpawnFood();
    }

    private void SpawnFood()
    {
        Vector2 max = sr.bounds.max;
        Vector2 min = sr.bounds.min;
        // Zero or a negative spawnRatePerDay spawns nothing. Names are drawn with replacement, so
        // repeats are possible.
        for (int i = 0; i < spawnRatePerDay; i++)
        {
            int ingredient = Ingredient.GetIDByName(resources[Random.Range(0, resources.Length)]);
            GameObject newIngredient = Instantiate(Resources.Load(INGREDIENT_PATH + Ingredient.GetFileName(ingredient)) as GameObject);
            newIngredient.transform.parent = transform;
            Vector2 randPosition = new Vector2(Random.Range(min.x, max.x), Random.Range(min.y, max.y));
            Debug.Log(string.Format("Checking Spawn for {0}. Placing at {1}.", newIngredient.name, randPosition));

            // Draws new points until one overlaps nothing on Default or Interactable; if none is
            // found in MAX_SPAWN_ATTEMPTS draws, the ingredient is not placed.
            Collider2D overlapCollider = Physics2D.OverlapBox(randPosition, Vector2.one / 5, 1, LayerMask.GetMask("Default", "Interactable"));

            // The first probe above counts as attempt one, so at most MAX_SPAWN_ATTEMPTS points
            // are tested.
            int attempts = 1;
            while (overlapCollider != null && attempts < MAX_SPAWN_ATTEMPTS)
            {
                randPosition = new Vector2(Random.Range(min.x, max.x), Random.Range(min.y, max.y));

                // The probe box is 0.2 by 0.2 units, turned by 1 degree.
                overlapCollider = Physics2D.OverlapBox(randPosition, Vector2.one / 5, 1, LayerMask.GetMask("Default", "Interactable"));
                attempts++;
            }
            if (overlapCollider != null)
            {
                Destroy(newIngredient);
                continue;
            }
            newIngredient.transform.position = randPosition;
        }
    }
}
