/*
 * Drives a cursor across one or more registered inventory bars, each an InventorySlot array paired
 * with its InventoryController. The lists, the cursor position (barIndex, invIndex) and the grab
 * state are static, so every Selector instance and every caller shares them. AddInventory,
 * RemoveInventory and RemoveAllInventory change the set and mark the location stale, so Update
 * moves the cursor. Axis input moves one step per press, wrapping between bars, and during the
 * cooking state the Interact button picks up, swaps or drops an ingredient. The image is shown
 * only while at least one bar is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Selector : MonoBehaviour
{
    /// <summary>
    /// inventoryBars and inventories are kept parallel: the same index refers to a bar and its
    /// controller, which ToggleGrab and the move methods rely on.
    /// </summary>
    private static List<InventorySlot[]> inventoryBars = new List<InventorySlot[]>();
    private static List<InventoryController> inventories = new List<InventoryController>();
    private static Image image;
    private static bool itemGrabbed;
    private static bool locationSet;
    public static int barIndex { get; private set; } = 0;
    public static int invIndex { get; private set; } = 0;
    GameObject icon;
    Image iconImage;
    Ingredient heldIngredient;
    static bool itemsGrabbable = false;
    /// <summary>
    /// These flags make a held axis count as one step until the axis returns to zero.
    /// </summary>
    private bool m_hAxisInUse;
    private bool m_vAxisInUse;

    void Awake()
    {
        locationSet = true;
        itemGrabbed = false;
        image = GetComponent<Image>();
        icon = transform.Find("Icon").gameObject;
        iconImage = icon.GetComponent<Image>();
    }

    void Update()
    {
        // Handle visibility
        if (image.enabled == false && inventoryBars.Count > 0)
        {
            ToggleVisibility();
        }
        else if(image.enabled == true && inventoryBars.Count == 0)
        {
            ToggleVisibility();
        }

        // Handle movement
        if (inventoryBars.Count > 0)
        {
            if (!locationSet)
            {
                SetLocation();
            }

            // Horizontal movement -- InvBarHorizontal
            int horizontal = (int)Input.GetAxisRaw("InventoryHorizontal");
            if (horizontal != 0)
            {
                if (m_hAxisInUse == false)
                {
                    MoveSelectorHorizontal(horizontal);
                    m_hAxisInUse = true;
                }
            }
            else
            {
                m_hAxisInUse = false;
            }


            // Vertical movement -- InvBarVertical
            int vertical = (int)Input.GetAxisRaw("InventoryVertical");
            if (vertical != 0)
            {
                if (m_vAxisInUse == false)
                {
                    MoveSelectorVertical(vertical);
                    m_vAxisInUse = true;
                }
            }
            else
            {
                m_vAxisInUse = false;
            }
        }

        // Handle Item Grabbing/Placing
        if (DayController.currentState == DayController.DayState.Cooking && Input.GetButtonDown("Interact"))
            ToggleGrab();
    }

    public static void AddInventory(InventoryController inventory, InventorySlot[] inventoryBar)
    {
        inventoryBars.Add(inventoryBar);
        inventories.Add(inventory);
        // The cursor resets only when the first bar arrives; adding a bar to an existing set keeps
        // the cursor in place.
        if (inventoryBars.Count == 1)
        {
            barIndex = 0;
            invIndex = 0;
        }
        locationSet = false;
    }

    public static void RemoveInventory(InventoryController inventory, InventorySlot[] inventoryBar)
    {
        // Read before removal so the adjustment below knows the old position; -1 means the bar was
        // not registered.
        int index = inventoryBars.IndexOf(inventoryBar);
        inventoryBars.Remove(inventoryBar);
        inventories.Remove(inventory);
        locationSet = false;
        // Removing the current bar resets the cursor; removing one before it keeps the cursor on
        // its bar.
        if (index == barIndex)
        {
            barIndex = 0;
            invIndex = 0;
        }
        else if (index > -1 && index < barIndex)
        {
            barIndex--;
        }
    }

    public static void RemoveAllInventory()
    {
        inventoryBars.Clear();
        inventories.Clear();
        barIndex = 0;
        invIndex = 0;
        locationSet = false;
    }

    private void ToggleGrab()
    {
        InventorySlot currSlot = GetCurrentInventorySlot();

        // Pressing on an occupied slot takes its ingredient into the held icon. If something is
        // already held, the two are swapped: the slot's ingredient comes out and the held one goes
        // in at the same index.
        if (currSlot.Occupied)
        {
            if (!itemGrabbed)
            {
                iconImage.sprite = currSlot.RemoveItem();
                heldIngredient = inventories[barIndex].RemoveIngredient(invIndex);
                itemGrabbed = true;
            }
            else
            {
                Ingredient previousIngred = inventories[barIndex].RemoveIngredient(invIndex);
                iconImage.sprite = currSlot.RemoveItem();

                // RemoveItem just cleared Occupied, so this check always passes and the slot shows
                // the newly placed ingredient.
                if (!currSlot.Occupied)
                    currSlot.SetItem(heldIngredient.GetID());

                inventories[barIndex].AddIngredient(heldIngredient, invIndex);
                heldIngredient = previousIngred;
            }
            icon.SetActive(true);
            UIItemIndicator.DisplayText(heldIngredient.Name);
        }
        else
        {
            // An empty slot matters only while holding something: the held ingredient is placed
            // and the icon is cleared.
            if (itemGrabbed)
            {
                inventories[barIndex].AddIngredient(heldIngredient, invIndex);

                if (!currSlot.Occupied)
                    currSlot.SetItem(heldIngredient.GetID());

                itemGrabbed = false;
                heldIngredient = null;
                iconImage.sprite = null;
                icon.SetActive(false);
            }
        }
    }

    private void ToggleVisibility()
    {
        image.enabled = !image.enabled;
        if (inventoryBars.Count > 0)
        {
            SetLocation();
        }
    }

    private void SetLocation()
    {
        transform.position = inventoryBars[barIndex][invIndex].transform.position;
        locationSet = true;
    }

    // Format:  Inventory.AddIngredient(<ingredient>, Selector.invIndex)
    //          Inventory.RemoveIngredient(Selector.invIndex)

    private void MoveSelectorVertical(int moveDir)
    {
        // Vertical moves change the bar with wraparound and reset the cursor to the first slot;
        // with 3 bars, moving -1 from bar 0 gives NegativeMod(-1, 3) = 2.
        barIndex = NegativeMod(barIndex + moveDir, inventoryBars.Count);
        invIndex = 0;

        if (inventories[barIndex].Inventory[invIndex] != null)
        {
            UIItemIndicator.DisplayText(inventories[barIndex].Inventory[invIndex].Name);
        }

        SetLocation();
    }

    private void MoveSelectorHorizontal(int moveDir)
    {
        // Stepping past either end of a bar moves to the neighbouring bar, wrapping around, and
        // lands on its last slot going left or its first slot going right.
        if (invIndex + moveDir < 0)
        {
            barIndex = NegativeMod(barIndex + moveDir, inventoryBars.Count);
            invIndex = inventoryBars[barIndex].Length - 1;
        }
        else if (invIndex + moveDir > inventoryBars[barIndex].Length - 1)
        {
            barIndex = NegativeMod(barIndex + moveDir, inventoryBars.Count);
            invIndex = 0;
        }
        else
        {
            invIndex = invIndex + moveDir;
        }

        if (inventories[barIndex].Inventory[invIndex] != null)
        {
            UIItemIndicator.DisplayText(inventories[barIndex].Inventory[invIndex].Name);
        }

        SetLocation();
    }

    public static bool IsCurrentlyInventoryBar(InventoryController inv)
    {
        return inv == inventories[barIndex];
    }

    public static InventorySlot GetCurrentInventorySlot()
    {
        return inventoryBars[barIndex][invIndex];
    }

    private int NegativeMod(int dividend, int divisor)
    {
        // C# % keeps the dividend's sign, so the divisor is added and the sum reduced again: (-1 %
        // 3 + 3) % 3 = 2, while (4 % 3 + 3) % 3 = 1.
        return ((dividend % divisor) + divisor) % divisor;
    }
}
