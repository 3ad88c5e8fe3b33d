/*
 * Fish ingredient with a range value and a difficulty taken from its tier. Its sprite loads from
 * FISH_PATH under the given path.
 */
using UnityEngine;

public class Fish : Ingredient
{
    public float Range { get; }

    public float Difficulty { get; }

    public Fish(string name, IngredientTier tier, int sweet, int spicy, int salty, float range) : base(name, tier, sweet, spicy, salty, false)
    {
        Range = range;
        // Low gives 0.9, Medium 0.8 and High 0.4; any other tier value leaves Difficulty at 0.
        switch (tier)
        {
            case IngredientTier.Low:
                Difficulty = 0.9f;
                break;
            case IngredientTier.Medium:
                Difficulty = 0.8f;
                break;
            case IngredientTier.High:
                Difficulty = 0.4f;
                break;
        }
    }

    protected override Sprite GetFileSprite(string path, string fileName)
    {
        return Resources.Load<Sprite>(path + FISH_PATH + fileName);
    }

    override public string ToString()
    {
        return string.Format("Fish[Tier={0},Spicy={1},Sweet={2},Salty={3},Range={4}]", Tier, Spicy, Sweet, Salty, Range);
    }
}
