/// <summary>
/// Ingredient quality. Dish adds the value plus one per ingredient, so Low still counts 1.
/// </summary>
public enum IngredientTier
{
    Low,
    Medium,
    High
}
