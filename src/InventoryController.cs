using UnityEngine;

public class InventoryController : MonoBehaviour
{
    #region Fields
    public int InventorySize;
    public UIInventory invUI;

    private bool debug = false;
    #endregion

    #region Properties
    /// <summary>
    /// Subclasses may replace the array; every index must stay within InventorySize.
    /// </summary>
    public virtual Ingredient[] Inventory { get; protected set; }
    #endregion

    #region Unity Functions
    protected virtual void Awake()
    {
        Inventory = new Ingredient[InventorySize];
    }

    protected void Start()
    {
        if(debug)
        {
            AddIngredient(Ingredient.GetIngredient(Ingredient.GetIDByName("Plains_FalseFruit")));
            AddIngredient(Ingredient.GetIngredient(Ingredient.GetIDByName("Plains_FalseFruit")));
            AddIngredient(Ingredient.GetIngredient(Ingredient.GetIDByName("Plains_FalseFruit")));
        }
    }
    #endregion

    #region Class Functions
    /// <summary>
    /// Adds an ingredient to the inventory's first available spot.
    /// </summary>
    /// <param name="ingredient">the ingredient you want to add.</param>
    /// <returns>if the ingredient was added or not</returns>
    public bool AddIngredient(Ingredient ingredient)
    {
        if (ingredient == null)
            return false;
        // This fills the lowest free index. A full inventory returns false without changing
        // anything.
        for(int i = 0; i < Inventory.Length; i++)
        {
            if (Inventory[i] == null)
            {
                Inventory[i] = ingredient;
                invUI.UpdateIngredient(ingredient.GetID(), i);
                return true;
            }
        }
        Debug.Log("Inventory is Full");
        return false;
    }

    /// <summary>
    /// Adds an ingredient to the inventory's given index.
    /// </summary>
    /// <param name="ingredient">the ingredient you want to add.</param>
    /// <param name="index">the index of where you want to add it.</param>
    /// <returns>if the ingredient was added or not</returns>
    public bool AddIngredient(Ingredient ingredient, int index)
    {
        if (ingredient == null)
        {
            Debug.Log("Ingredient adding does not exist");
            return false;
        }
        if (index >= Inventory.Length || index < 0)
        {
            Debug.Log("Index out of bounds.");
            return false;
        }
        if (Inventory[index] != null)
        {
            Debug.Log("There is already an ingredient in slot, try removing one first.");
            return false;
        }
        Inventory[index] = ingredient;
        invUI.UpdateIngredient(ingredient.GetID(), index);
        return true;
    }

    /// <summary>
    /// Removes the currently selected ingredient from the crafting inventory.
    /// </summary>
    /// <returns>the now removed ingredient or null.</returns>
    public Ingredient RemoveIngredient()
    {
        // The selected slot is matched by reference in the UI slots array. A selection from
        // another inventory gives -1, so null is returned.
        int current = System.Array.IndexOf(invUI.InventorySlots, Selector.GetCurrentInventorySlot());
        if (current > -1)
        {
            Ingredient ingredientToRemove = Inventory[current];

            Selector.GetCurrentInventorySlot().RemoveItem();
            // This clears the slot even if it was already empty; the returned value may be null.
            Inventory[current] = null;

            return ingredientToRemove;
        }

        return null;
    }

    /// <summary>
    /// Removes an ingredient from the inventory at the index specified.
    /// </summary>
    /// <param name="i">the index of the ingredient</param>
    /// <returns>the removed ingredient</returns>
    public Ingredient RemoveIngredient(int i)
    {
        if (i >= 0 && i < Inventory.Length)
        {
            if(Inventory[i] != null)
            {
                Ingredient tempIng = Inventory[i];
                Inventory[i] = null;

                invUI.RemoveIngredient(i);

                return tempIng;
            }
        }

        return null;
    }

    public int GetNumItems()
    {
        int sum = 0;
        for (int i = 0; i < Inventory.Length; i++)
            if (Inventory[i] != null)
                sum++;

        return sum;
    }

    public void RemoveAllIngredients()
    {
        for(int i = 0; i < Inventory.Length; i++)
        {
            // Empty slots are skipped silently by RemoveIngredient(int).
            RemoveIngredient(i);
        }
    }
    #endregion
}
