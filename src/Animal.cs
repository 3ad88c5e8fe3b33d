/*
 * Animal ingredient that stores a speed value and loads its sprite from the "Animals/" subfolder
 * under the given path.
 */
using UnityEngine;

public class Animal : Ingredient {
    private float Speed;

    public Animal(string name, IngredientTier tier, int sweet, int spicy, int salty, float speed) : base(name, tier, sweet, spicy, salty, false) {
        Speed = speed;
    }

    protected override Sprite GetFileSprite(string path, string fileName) {
        return Resources.Load<Sprite>(path + "Animals/" + fileName);
    }
}
