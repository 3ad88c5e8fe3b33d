using UnityEngine;

/// <summary>
/// General script for the UI inventory system. Handles UI elements for player's inventory
/// </summary>
public class UIInventory : MonoBehaviour
{
    [Tooltip("Inventory Controller associated with UI Inventory")]
    public InventoryController inventoryController;

    /// <summary>
    /// Returns list of slots this UI currently has
    /// </summary>
    public InventorySlot[] InventorySlots { get; private set; }

    /// <summary>
    /// Slots are collected in Awake because OnEnable runs right after it on the same object and
    /// already reads InventorySlots.
    /// </summary>
    private void Awake()
    {
        SetInventorySlots();
    }

    private void OnEnable()
    {
        // Registration is paired with RemoveInventory in OnDisable, so each enable and disable of
        // this object adds and removes the same slot array once.
        Selector.AddInventory(inventoryController, InventorySlots);
        UpdateAllSlots();
        EnableInventory();
    }

    /// <summary>
    /// Disables inventory menu.
    /// </summary>
    private void DisableInventory()
    {
        Selector.RemoveInventory(inventoryController, InventorySlots);
    }

    private void OnDisable()
    {
        DisableInventory();
    }

    /// <summary>
    /// Enables inventory menu
    /// </summary>
    private void EnableInventory()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets slots in inventory based on child objects in heirarchy
    /// </summary>
    private void SetInventorySlots()
    {
        string slotName = "Slot";
        InventorySlot[] newInvSlots = new InventorySlot[transform.childCount];

        // Expects the children to be named Slot1 to SlotN, where N is the child count. Slot k is
        // stored at index k-1, so "Slot1" becomes index 0.
        for (int slot = 1; slot <= transform.childCount; slot++)
        {
            newInvSlots[slot - 1] = transform.Find(slotName + slot).GetComponent<InventorySlot>();
            if (newInvSlots[slot - 1] == null)
            {
                Debug.Log("Component not found on child " + slotName + slot);
            }
        }
        InventorySlots = newInvSlots;
    }

    /// <summary>
    /// Updates an Inventory Slot using an ingredient in parameters
    /// </summary>
    /// <param name="id"> 
    /// id of Ingredient 
    /// </param>
    /// <param name="location"> 
    /// Slot number
    /// </param>
    public void UpdateIngredient(int id, int location)
    {
        // Only an empty slot is filled. An occupied slot keeps its current item and the id is
        // ignored.
        if (!InventorySlots[location].Occupied)
        {
            InventorySlots[location].SetItem(id);
        }
    }

    /// <summary>
    /// Updates an Inventory Slot using dish in parameters
    /// </summary>
    /// <param name="dish"> 
    /// Dish to be added into inventory slot
    /// </param>
    public void UpdateIngredient(Dish dish)
    {
        // The dish goes into the first empty slot in array order. If every slot is occupied,
        // nothing is placed.
        foreach (InventorySlot slot in InventorySlots)
        {
            if (!slot.Occupied)
            {
                slot.SetItem(dish);
                break;
            }
        }
    }

    /// <summary>
    /// Removes the item from an inventory slot
    /// </summary>
    /// <param name="slotNumber"> 
    /// Slot whose item is removed
    /// </param>
    public void RemoveIngredient(int slotNumber)
    {
        if (InventorySlots[slotNumber].Occupied)
        {
            InventorySlots[slotNumber].RemoveItem();
        }
    }

    /// <summary>
    /// Updates all inventory slots by sets all of UI slots and then updating them accordingly.
    /// </summary>
    private void UpdateAllSlots()
    {
        // Each slot is cleared, then refilled from the controller entry with the same index. The
        // controller's Inventory needs at least as many entries as there are slots.
        for (int i = 0; i < InventorySlots.Length; i++)
        {
            RemoveIngredient(i);
            if (inventoryController.Inventory != null && inventoryController.Inventory[i] != null)
            {
                UpdateIngredient(inventoryController.Inventory[i].GetID(), i);
            }
        }
    }

}
