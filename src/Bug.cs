/*
 * Bug ingredient whose sprite is loaded from the "Bugs/" subfolder under the given path.
 */
using UnityEngine;

public class Bug : Ingredient {

    public Bug(string name, IngredientTier tier, int sweet, int spicy, int salty) : base(name, tier, sweet, spicy, salty, false) { }

    protected override Sprite GetFileSprite(string path, string fileName) {
        return Resources.Load<Sprite>(path + "Bugs/" + fileName);
    }
}
