/*
 * Shows one ingredient's journal entry. It switches between the real sprite and name text and a
 * ??? placeholder with an unknown sprite, depending on whether the ingredient has been found.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIIngredientItem : MonoBehaviour
{
    public Image Ingre;
    public Text Name;
    public string ingName;
    public Sprite ingre;
    public Sprite unknown;
    public Ingredient ing;
    void Start()
    {

    }

    void Update()
    {
        if(ing.isFound)
        {
            Name.text = name;
            Ingre.sprite = ingre;
        }
        else
        {
            Name.text = "???";
            Ingre.sprite = unknown;
        }
    }
}
