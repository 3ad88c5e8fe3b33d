/*
 * Builds a cooked dish from an ingredient array. The constructor averages the flavor stats and
 * sums a tier score, then classifies the averages into a flavor type. That flavor type drives both
 * the generated name and the bowl sprite, so SetFlavorType must run before GenerateDishName and
 * ChooseSprite. The name also depends on which biome and which concrete ingredient class make up a
 * strict majority of the array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Dish {
    private enum FlavorType { None, Sweet, Spicy, Salty, SpicySalty, SweetSalty, SweetSpicy, All };

    private const string SpriteDirectory = "Items/Bowls/Bowl_";

    public string Name { get; }
    public Sprite Sprite { get; private set; }

    private FlavorType flavorType;

    public int Sweet { get; set; }

    public int Spicy { get; set; }

    public int Salty { get; set; }

    public int Tier { get; set; }

    /// <summary>
    /// Null slots add nothing to the sums but still count in ingredients.Length, so they pull the
    /// averages down; an empty array throws on the division.
    /// </summary>
    public Dish(Ingredient[] ingredients) {
        Spicy = 0;
        Sweet = 0;
        Salty = 0;

        foreach (Ingredient i in ingredients) {
            if (i != null) {
                Spicy += i.Spicy;
                Sweet += i.Sweet;
                Salty += i.Salty;
                // Each ingredient adds its enum value plus one, so Tier is a sum that grows with
                // both the number of ingredients and their tiers.
                Tier += (int)i.Tier + 1;
            }
        }

        // Integer division truncates, e.g. spicy values 10, 20 and 25 give 55 / 3 = 18.
        Spicy /= ingredients.Length;
        Sweet /= ingredients.Length;
        Salty /= ingredients.Length;
        SetFlavorType();
        Name = GenerateDishName(ingredients);
        ChooseSprite();
    }

    /// <summary>
    /// The tier colour is Green for a score up to 6, Purple for 7 to 9 and Blue above 9; for
    /// example, a score of 8 with Sweet flavor loads "Items/Bowls/Bowl_PurpleSweet".
    /// </summary>
    private void ChooseSprite() {
        string tierName = "Blue";
        string flavorName = "All";

        if (Tier <= 6) {
            tierName = "Green";
        } else if (Tier <= 9) {
            tierName = "Purple";
        }

        switch (flavorType) {
            case FlavorType.Sweet: {
                    flavorName = "Sweet";
                    break;
                }
            case FlavorType.Spicy: {
                    flavorName = "Spicy";
                    break;
                }
            case FlavorType.Salty: {
                    flavorName = "Salty";
                    break;
                }
            case FlavorType.SpicySalty: {
                    flavorName = "SpicySalty";
                    break;
                }
            case FlavorType.SweetSalty: {
                    flavorName = "SweetSalty";
                    break;
                }
            case FlavorType.SweetSpicy: {
                    flavorName = "SweetSpicy";
                    break;
                }
            // None and All both fall through here and keep the "All" bowl.
            default: { break; }
        }
        Sprite = Resources.Load<Sprite>(SpriteDirectory + tierName + flavorName);
    }

    /// <summary>
    /// Each averaged stat counts only when strictly above 20; for example, Sweet 25, Spicy 10 and
    /// Salty 30 give SweetSalty, while 20 exactly does not count.
    /// </summary>
    private void SetFlavorType() {
        if (Sweet > 20) {
            if (Spicy > 20) {
                if (Salty > 20) {
                    flavorType = FlavorType.All;
                } else {
                    flavorType = FlavorType.SweetSpicy;
                }
            } else if (Salty > 20) {
                flavorType = FlavorType.SweetSalty;
            } else {
                flavorType = FlavorType.Sweet;
            }
        } else {
            if (Spicy > 20) {
                if (Salty > 20) {
                    flavorType = FlavorType.SpicySalty;
                } else {
                    flavorType = FlavorType.Spicy;
                }
            } else if (Salty > 20) {
                flavorType = FlavorType.Salty;
            } else {
                flavorType = FlavorType.None;
            }
        }
    }

    /// <summary>
    /// The result is "&lt;biome word&gt; &lt;flavor word&gt; &lt;food word&gt;", e.g. "Scorched Hot
    /// Stew" for a Desert majority, Spicy flavor and an Animal majority; the initial values of
    /// biome and flavor are always overwritten.
    /// </summary>
    private string GenerateDishName(Ingredient[] ingredients) {
        string biome = "Generic";
        string flavor = "Normal";
        string food = "Dish";
        string biomeMajority = FindMajorityBiome(ingredients);

        if (biomeMajority == "Plains") {
            biome = "Calming";
        } else if (biomeMajority == "Forest") {
            biome = "Mystical";
        } else if (biomeMajority == "Desert") {
            biome = "Scorched";
        } else if (biomeMajority == "Ice") {
            biome = "Chilled";
        } else {
            biome = "Familiar";
        }

        flavor = GetFlavorName();

        // The majority type is compared exactly, so typeof(Ingredient) matches only plain
        // Ingredient instances, and a majority of any other subclass leaves the food as "Dish".
        Type ingredientTypeMajority = FindMajorityIngredientType(ingredients);
        if (ingredientTypeMajority != null) {
            if (ingredientTypeMajority == typeof(Fish)) {
                food = "Filet";
            } else if (ingredientTypeMajority == typeof(Bug)) {
                food = "Critter Fritters";
            } else if (ingredientTypeMajority == typeof(Animal)) {
                food = "Stew";
            } else if (ingredientTypeMajority == typeof(Ingredient)) {
                food = "Salad";
            }
        } else {
            food = "Soup";
        }
        return biome + " " + flavor + " " + food;
    }

    private string GetFlavorName() {
        switch (flavorType) {
            case FlavorType.None:
                return "Bland";
            case FlavorType.All:
                return "Rich";
            case FlavorType.Sweet:
                return "Caramel";
            case FlavorType.Spicy:
                return "Hot";
            case FlavorType.Salty:
                return "Savory";
            case FlavorType.SpicySalty:
                return "Paprika";
            case FlavorType.SweetSalty:
                return "Umami";
            case FlavorType.SweetSpicy:
                return "Sriracha";
            default:
                return "Generic";
        }
    }

    /// <summary>
    /// A biome wins as soon as its count would exceed Length / 2, e.g. with 3 ingredients its
    /// second occurrence returns it. The first occurrence is only recorded, so a single-ingredient
    /// array yields "Neutral" and the name "Familiar".
    /// </summary>
    private string FindMajorityBiome(Ingredient[] list) {
        Dictionary<string, int> dict = new Dictionary<string, int>();

        for (int i = 0; i < list.Length; i++) {
            if (dict.ContainsKey(list[i].Biome)) {
                if (dict[list[i].Biome] + 1 > (list.Length / 2)) {
                    return list[i].Biome;
                } else {
                    dict[list[i].Biome]++;
                }
            } else {
                dict[list[i].Biome] = 1;
            }
        }
        return "Neutral";
    }

    /// <summary>
    /// This uses the same strict-majority scan as FindMajorityBiome, keyed by runtime type; null
    /// means no class holds a majority, which the caller names "Soup".
    /// </summary>
    private Type FindMajorityIngredientType(Ingredient[] list) {
        Dictionary<Type, int> dict = new Dictionary<Type, int>();

        for (int i = 0; i < list.Length; i++) {
            if (dict.ContainsKey(list[i].GetType())) {
                if (dict[list[i].GetType()] + 1 > (list.Length / 2)) {
                    return list[i].GetType();
                } else {
                    dict[list[i].GetType()]++;
                }
            } else {
                dict[list[i].GetType()] = 1;
            }
        }
        return null;
    }
}
