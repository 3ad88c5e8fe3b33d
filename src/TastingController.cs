using UnityEngine;
using System.Linq;

public class TastingController : InventoryController
{
    private UIDialogue uiDialogue;

    /// <summary>
    /// The new keyword hides the base Start, so the base debug Start is skipped on this object.
    /// </summary>
    protected new void Start()
    {
        uiDialogue = FindObjectOfType<UIDialogue>();
    }

    /// <summary>
    /// The logic for when you begin tasting your ingredients for a dish laid out here.
    /// </summary>
    public void Taste()
    {
        // Three items are required in the player's inventory, but this component's own Inventory
        // is the one iterated. Empty slots have nothing to taste.
        if (GameObject.Find("Player").GetComponent<InventoryController>().GetNumItems() >= 3)
        {
            foreach (Ingredient ingredient in Inventory)
            {
                if (ingredient == null)
                    continue;
                uiDialogue.AddLine("", ingredient.InventorySprite, EDialogueSpeed.Fast, GetIngredientLine(ingredient), AudioName.None);
                uiDialogue.Play();
            }

            // Removes the infinite cookbook item from inventory, since you don't cook using it
            RemoveIngredient(0);
        }
        else
        {
            uiDialogue.AddLine("", null, EDialogueSpeed.Fast, "You must have three ingredients to cook!", AudioName.None);
            uiDialogue.Play();
        }
    }

    /// <summary>
    /// Transitions to the cooking window
    /// </summary>
    public void MoveToCooking()
    {
        RemoveAllIngredients();
        FindObjectOfType<Canvas>().transform.Find("CraftingWindow").gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Prepared responses for having tasted ingredients.
    /// </summary>
    /// <param name="ingredient"></param>
    /// <returns></returns>
    private string GetIngredientLine(Ingredient ingredient)
    {
        // One of the three flavours is chosen at random. Each uses a threshold of more than 20, so
        // exactly 20 reads as "not".
        switch (Random.Range(0, 3))
        {
            case 0:
                return ingredient.Sweet > 20 ? "This taste pretty sweet." : "This is not sweet at all.";
            case 1:
                return ingredient.Salty > 20 ? "Dang this is salty." : "This is not really salty.";
            case 2:
                return ingredient.Spicy > 20 ? "This will make the dish spicy." : "I would say this isn't really spicy.";
            default:
                return "What.";
        }
    }
}
