using UnityEngine;

public class CraftingController : InventoryController
{
    #region Fields
    private UIDialogue uiDialogue;

    private GameObject player;
    private InventoryController playerInv;

    private const int NUM_REQ_ING = 3;
    private Dish dish;
    #endregion

    #region Unity Functions
    protected override void Awake()
    {
        base.Awake();
        player = GameObject.Find("Player");

        // This reallocates the array after base.Awake already did, with the same size.
        Inventory = new Ingredient[InventorySize];
        playerInv = player.GetComponent<InventoryController>();
    }
    #endregion

    #region Class Functions

    /// <summary>
    /// Creates a dish based off crafting inputs and sends the dish to the dish manager
    /// </summary>
    public void CraftDish()
    {
        if (GetNumItems() != NUM_REQ_ING)
        {
            return;
        }

        dish = new Dish(Inventory);
        if (dish != null)
        {
            // The inventory is cleared before serving; dish keeps its own reference to the
            // ingredients used.
            RemoveAllIngredients();

            // Start cooking cutscene
            GameObject obj = Instantiate(Resources.Load<GameObject>("Dialogue/Cutscenes/Cooking/Cutscene"));
            Cutscene cutscene = obj.GetComponent<Cutscene>();
            cutscene.Play();

            // Add text to say progress
            uiDialogue = FindObjectOfType<UIDialogue>();
            uiDialogue.AddLine("", dish.Sprite, EDialogueSpeed.Fast, "You made some " + dish.Name + "!", AudioName.None);
            uiDialogue.Play();

            // Serving waits for the cooking cutscene to end, so the player stays frozen through it.
            cutscene.finishCutscene += ServeDish;

            gameObject.SetActive(false);
        }
    }

    public void ServeDish()
    {
        Debug.Log(dish);
        if(dish != null)
        {
            NPCScript[] npcs = FindObjectsOfType<NPCScript>();
            foreach (NPCScript n in npcs)
            {
                if (n.EatDish(dish))
                {
                    Debug.Log(n + "happiness increased");
                }
            }
            // Clearing the dish means a second ServeDish call only unfreezes the player.
            dish = null;
        }
        FindObjectOfType<PlayerMovement>().Unfreeze();
    }
    #endregion
}
