/*
 * A world object holding an ingredient that can be picked and regrow: PickupIngredient returns an
 * ingredient and, for pickable ones, swaps in the picked sprite and marks it picked, and Regrow,
 * subscribed to DayController.OnNewDay while enabled, counts new days until the tier's growth time
 * restores the sprite and collider. CreateResource builds such an object from an ingredient ID or
 * name.
 */
using UnityEngine;

public class Resource : EnvironmentalEntity
{
    #region Fields

    public int ID;
    public bool isPassable;
    private int totalGrowthTime;
    private int growthTimer;
    private Ingredient ingredient;
    private bool picked;

    #endregion

    #region Unity Functions

    private void OnEnable()
    {
        DayController.OnNewDay += Regrow;
        // Each enable restarts the day count.
        growthTimer = 0;
    }

    private void OnDisable()
    {
        DayController.OnNewDay -= Regrow;
    }

    #endregion

    #region Class Functions
    private void Regrow()
    {
        if(picked)
        {
            growthTimer++;
            // Growth is counted in new days: a Medium tier ingredient returns on the sixth new day
            // after it was picked.
            if (growthTimer == totalGrowthTime)
            {
                picked = false;
                sr.sprite = ingredient.WorldSprite;
                coll.enabled = true;
                growthTimer = 0;
            }
        }
    }

    private void GetIngredientInformation()
    {
        ingredient = Ingredient.GetIngredient(ID);
        sr = GetComponent<SpriteRenderer>();
        sr.sprite = ingredient.WorldSprite;
        if (ingredient.Tier == IngredientTier.Low)
            totalGrowthTime = 3;
        else if(ingredient.Tier == IngredientTier.Medium)
            totalGrowthTime = 6;
        else
            totalGrowthTime = 10;
    }

    public Ingredient PickupIngredient()
    {
        if (ingredient == null)
            GetIngredientInformation();
        // Non-pickable ingredients can be taken any number of times without changing state; a
        // pickable one already picked yields null.
        if (!ingredient.isPickable)
            return Ingredient.GetIngredient(ID);
        else if(ingredient.isPickable && !picked)
        {
            sr.sprite = ingredient.PickedSprite;
            picked = true;
            if (ingredient.isPassable)
                coll.enabled = false;
            return Ingredient.GetIngredient(ID);
        }
        return null;
    }

    public Ingredient GetIngredient()
    {
        return ingredient;
    }

    public static GameObject CreateResource(int ID)
    {
        Ingredient ingredient = Ingredient.GetIngredient(ID);
        GameObject obj = new GameObject(ingredient.Name);
        Resource res = obj.AddComponent<Resource>();
        res.ID = ID;
        res.ingredient = ingredient;
        obj.AddComponent<SpriteRenderer>();
        obj.tag = "Item";
        res.GetIngredientInformation();
        return obj;
    }

    public static GameObject CreateResource(string name)
    {
        return CreateResource(Ingredient.GetIDByName(name));
    }

    #endregion
}
