/*
 * Builds the journal's ingredient page on start. Every ingredient from index 0 up to
 * Ingredient.GetListLength() minus one is copied into a list. Each then gets an IngredientItem
 * instance, filled with its data and placed under the panel for its biome.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIJournalIngredient : MonoBehaviour
{
    private Ingredient ingredient;
    private SpriteRenderer Image;
    public GameObject IngredientItem;
    public GameObject Forest;
    public GameObject Ice;
    public GameObject Plains;
    public GameObject Desert;
    private List<Ingredient> IngredientList = new List<Ingredient>();
   

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < Ingredient.GetListLength(); i++)
        {
            IngredientList.Add(Ingredient.GetIngredient(i));
        } 

        foreach(Ingredient t in IngredientList)
        {
            GameObject thing = Instantiate(IngredientItem);
            UIIngredientItem i = thing.GetComponent<UIIngredientItem>();
            i.ing = t;
            i.name = t.Name;
            i.ingre = t.WorldSprite;
            // Biome names must match exactly; an ingredient whose Biome is none of the four stays
            // where Instantiate put it, outside all panels.
            if(t.Biome == "Plains")
            {
                thing.transform.SetParent(Plains.transform);
            }
            else if (t.Biome == "Forest")
            {
                thing.transform.SetParent(Forest.transform);
            }
            else if (t.Biome == "Ice")
            {
                thing.transform.SetParent(Ice.transform);
            }
            else if (t.Biome == "Desert")
            {
                thing.transform.SetParent(Desert.transform);
            }
            // SetParent keeps world scale, so the local scale is reset to one.
            thing.transform.localScale = Vector3.one;
        }
    }
}
