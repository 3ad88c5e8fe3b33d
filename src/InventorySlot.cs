/*
 * Shows one inventory cell in the UI: an Occupied flag plus a child Icon whose Image displays the
 * held sprite. Init finds the Icon and may run from Start, from OnEnable or lazily from SetItem,
 * so a slot can be filled before it was ever enabled. RemoveItem hides the icon and returns its
 * sprite, which Selector uses to show the item being carried.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour
{
    public bool Occupied { get; private set; }
    private GameObject icon;
    private Image image;
    private bool initialized = false;

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        if (!initialized)
            Init();
    }

    public void SetItem(int id)
    {
        if (!Occupied)
        {
            Occupied = true;
            if (image == null)
            {
                Init();
            }
            image.sprite = Ingredient.GetIngredient(id).InventorySprite;
            icon.SetActive(true);
        }
        else
        {
            // Setting an occupied slot only logs, and the existing sprite is kept.
            Debug.Log("Item Slot: " + transform.parent.name + " " + name + " is occupied.");
        }
    }

    public void SetItem(Dish dish)
    {
        if (!Occupied)
        {
            Occupied = true;
            if (image == null)
            {
                Init();
            }
            image.sprite = dish.Sprite;
            icon.SetActive(true);
        }
        else
        {
            Debug.Log("Item Slot: " + transform.parent.name + " " + name + " is occupied.");
        }
    }

    public Sprite RemoveItem()
    {
        Sprite sprite = image.sprite;
        Occupied = false;
        icon.SetActive(false);
        return sprite;
    }

    private void Init()
    {
        initialized = true;
        icon = transform.Find("Icon").gameObject;
        image = icon.GetComponent<Image>();
    }
}
