/*
 * Builds a fixed catalogue of cooking ingredients during static initialization and serves lookups
 * by file name or integer ID. Each constructor call splits its file name into biome and display
 * name and loads world, inventory and picked sprites from Resources. It then appends itself to
 * IngredientList and records its list index in IngredientDict under the file name. An ingredient's
 * ID is therefore its position in the list, set by the order in which the static fields are
 * constructed. The static lookup methods read those two shared collections, which must exist
 * before the first ingredient is built.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Ingredient
{
    /// <summary>
    /// Declared above every ingredient field because static field initializers run in text order.
    /// The constructors append here, so the list must exist before the first catalogue entry is
    /// built. An entry's index in this list is its ID.
    /// </summary>
    protected static readonly List<Ingredient> IngredientList = new ();
    /// <summary>
    /// Maps each constructor file name to its index in IngredientList. Entries are added with
    /// Dictionary.Add, so a second ingredient with the same file name makes its constructor throw.
    /// </summary>
    protected static readonly Dictionary<string, int> IngredientDict = new ();

    /// <summary>
    /// Scripted name such as Plains_SpicyRoot, used as the IngredientDict key. GetID looks up the
    /// current value, so it only finds this entry while FileName still equals the name passed to
    /// the constructor.
    /// </summary>
    public string FileName;
    /// <summary>
    /// Display form of the text after the underscore, e.g. Spicy Root for Plains_SpicyRoot.
    /// </summary>
    public string Name { get; }
    /// <summary>
    /// Text before the first underscore, e.g. Plains.
    /// </summary>
    public string Biome { get; }
    /// <summary>
    /// Flavor values come from the constructor; across the catalogue below they range from 0 to 85.
    /// </summary>
    public int Sweet { get; set; }
    public int Spicy { get; set; }
    public int Salty { get; set; }
    public IngredientTier Tier { get; set; }
    /// <summary>
    /// Each sprite is loaded once in the constructor. World and inventory sprites may be null when
    /// the resource is missing, which is only logged.
    /// </summary>
    public Sprite WorldSprite { get; }
    public Sprite InventorySprite { get; }
    public Sprite PickedSprite { get; }

    /// <summary>
    /// True exactly when a Picked sprite was found for this file name.
    /// </summary>
    public bool isPickable { get; }
    /// <summary>
    /// Taken directly from the constructor's passable argument.
    /// </summary>
    public bool isPassable { get; }
    public bool isFound { get; set; }

    /// <summary>
    /// Resources folder prefixes. The constructor appends the file name, plus Inv or Picked, to
    /// form each load path.
    /// </summary>
    protected const string WORLD_PATH = "Items/WorldIngredients/";
    protected const string INV_PATH = "Items/InventoryIngredients/";
    protected const string FISH_PATH = "Fish/";
    protected const string PICKED_EXTENSION = "Picked";

    // Ingredients
    private static readonly Ingredient plainsFalseFruit = new Ingredient("Plains_FalseFruit", IngredientTier.Low, 60, 5, 15, false);
    /// <summary>
    /// Each entry is built when the class's static fields initialize; the arguments are file name,
    /// tier, sweet, spicy, salty and passable. Every Ingredient constructor call registers its
    /// entry, so the FalseFruit above is ID 0, this EggFruit is ID 1, and so on in text order.
    /// Reordering or inserting fields changes the IDs.
    /// </summary>
    private static readonly Ingredient plainsEggFruit = new Ingredient("Plains_EggFruit", IngredientTier.Low, 65, 0, 8, false);
    private static readonly Ingredient plainsFuzzyFruit = new Ingredient("Plains_FuzzyFruit", IngredientTier.Low, 80, 0, 10, false);
    private static readonly Ingredient plainsThumBerryBush = new Ingredient("Plains_ThumBerry", IngredientTier.Low, 50, 25, 10, false);
    private static readonly Ingredient plainsLimone = new Ingredient("Plains_Limone", IngredientTier.Low, 35, 40, 25, false);
    private static readonly Ingredient plainsBrambleBerry = new Ingredient("Plains_BrambleBerry", IngredientTier.Low, 22, 45, 30, false);
    private static readonly Ingredient plainsSalt = new Ingredient("Plains_Salt", IngredientTier.Low, 5, 22, 80, true);
    private static readonly Ingredient plainsSpicyRoot = new Ingredient("Plains_SpicyRoot", IngredientTier.Medium, 10, 80, 10, true);
    private static readonly Ingredient plainsRedMeteorChunk = new Ingredient("Plains_RedMeteorChunk", IngredientTier.High, 22, 70, 45, true);
    private static readonly Ingredient plainsGreenMeteorChunk = new Ingredient("Plains_GreenMeteorChunk", IngredientTier.High, 55, 22, 70, true);
    private static readonly Ingredient plainsBlueMeteorChunk = new Ingredient("Plains_BlueMeteorChunk", IngredientTier.High, 65, 55, 22, true);
    private static readonly Ingredient plainsBugJuice = new Ingredient("Plains_BugJuice", IngredientTier.Low, 65, 10, 50, false);
    private static readonly Ingredient plainsDandyFlower = new Ingredient("Plains_DandyFlower", IngredientTier.Low, 40, 5, 10, true);
    private static readonly Ingredient plainsSunsetCelery = new Ingredient("Plains_SunsetCelery", IngredientTier.Low, 22, 45, 10, true);
    private static readonly Ingredient plainsStarflower = new Ingredient("Plains_Starflower", IngredientTier.Low, 50, 10, 10, false);
    private static readonly Ingredient plainsLavender = new Ingredient("Plains_Lavender", IngredientTier.Low, 25, 60, 25, true);
    private static readonly Ingredient plainsCrunchyCabbage = new Ingredient("Plains_CrunchyCabbage", IngredientTier.Low, 22, 40, 15, false);
    private static readonly Ingredient plainsWasteWheat = new Ingredient("Plains_WasteWheat", IngredientTier.Low, 10, 25, 22, true);
    private static readonly Ingredient plainsMossBean = new Ingredient("Plains_MossBean", IngredientTier.Medium, 5, 15, 55, false);

    private static readonly Animal plainsChicken = new Animal("Plains_Chicken", IngredientTier.Low, 15, 25, 50, 2f);
    private static readonly Animal plainsSquirrel = new Animal("Plains_Squirrel", IngredientTier.Low, 15, 30, 45, 2f);
    private static readonly Animal plainsBambee = new Animal("Plains_Bambee", IngredientTier.Medium, 60, 25, 60, 2f);

    private static readonly Fish plainsBritishFish = new Fish("Plains_BritishFish", IngredientTier.Low, 5, 15, 65, 0.2f);
    private static readonly Fish plainsRainbowTrout = new Fish("Plains_RainbowTrout", IngredientTier.Medium, 50, 5, 35, 0.2f);
    private static readonly Fish plainsBrownTrout = new Fish("Plains_BrownTrout", IngredientTier.Low, 15, 50, 25, 0.3f);
    private static readonly Fish plainsPeacefulPike = new Fish("Plains_PeacefulPike", IngredientTier.Low, 25, 15, 70, 0.35f);
    private static readonly Fish plainsFirescale = new Fish("Plains_Firescale", IngredientTier.Low, 55, 10, 40, 0.5f);

    private static readonly Ingredient forestLumbBerry = new Ingredient("Forest_LumbBerry", IngredientTier.Low, 65, 10, 10, false);
    private static readonly Ingredient forestRacBerry = new Ingredient("Forest_RacBerry", IngredientTier.Low, 35, 10, 35, false);
    private static readonly Ingredient forestMushroom = new Ingredient("Forest_Mushroom", IngredientTier.Medium, 10, 45, 25, true);
    private static readonly Ingredient forestMagicBerry = new Ingredient("Forest_MagicBerry", IngredientTier.Medium, 50, 10, 10, false);
    private static readonly Ingredient forestMagicMushroom = new Ingredient("Forest_MagicMushroom", IngredientTier.High, 80, 40, 10, true);
    private static readonly Ingredient forestFireMoss = new Ingredient("Forest_FireMoss", IngredientTier.Medium, 5, 55, 30, false);
    private static readonly Ingredient forestMoss = new Ingredient("Forest_Moss", IngredientTier.Low, 5, 5, 30, false);
    private static readonly Ingredient forestBirdEgg = new Ingredient("Forest_BirdEgg", IngredientTier.Medium, 10, 10, 45, false);

    private static readonly Animal forestRabbit = new Animal("Forest_Rabbit", IngredientTier.Medium, 10, 25, 60, 2f);

    private static readonly Bug forestButterfly = new Bug("Forest_Butterfly", IngredientTier.Medium, 50, 10, 10);
    private static readonly Bug forestCaterpillar = new Bug("Forest_Caterpillar", IngredientTier.Medium, 20, 10, 45);
    private static readonly Bug forestSmallBeetle = new Bug("Forest_SmallBeetle", IngredientTier.Low, 60, 5, 10);
    private static readonly Bug forestLargeBeetle = new Bug("Forest_LargeBeetle", IngredientTier.Low, 50, 30, 25);
    private static readonly Bug forestMediumBeetle = new Bug("Forest_MediumBeetle", IngredientTier.Low, 35, 5, 15);
    private static readonly Bug forestWalkingStick = new Bug("Forest_WalkingStick", IngredientTier.Medium, 5, 35, 25);


    private static readonly Fish forestRedNosedSalmon = new Fish("Forest_RedNosedSalmon", IngredientTier.Medium, 10, 45, 15, 0.3f);
    private static readonly Fish forestGlowingTrout = new Fish("Forest_GlowingTrout", IngredientTier.High, 55, 0, 25, 0.3f);
    private static readonly Fish forestMudscale = new Fish("Forest_Mudscale", IngredientTier.Low, 0, 60, 15, 0.55f);
    private static readonly Fish forestSlimeScale = new Fish("Forest_Slimescale", IngredientTier.Low, 35, 0, 15, 0.3f);
    private static readonly Fish forestBrownTrout = new Fish("Forest_BrownTrout", IngredientTier.Medium, 5, 10, 50, 0.3f);

    private static readonly Ingredient desertPricklyPear = new Ingredient("Desert_PricklyPear", IngredientTier.Low, 45, 25, 0, false);
    private static readonly Ingredient desertNutBerries = new Ingredient("Desert_NutBerries", IngredientTier.Medium, 0, 25, 55, false);
    private static readonly Ingredient desertPlumpkin = new Ingredient("Desert_Plumpkin", IngredientTier.Low, 55, 15, 15, false);
    private static readonly Ingredient desertFireBerries = new Ingredient("Desert_FireBerries", IngredientTier.Low, 40, 55, 5, false);
    private static readonly Ingredient desertRockCandy = new Ingredient("Desert_RockCandy", IngredientTier.Medium, 70, 5, 10, true);
    private static readonly Ingredient desertPotentRedMeteor = new Ingredient("Desert_PotentRedMeteorChunk", IngredientTier.High, 25, 85, 45, true);
    private static readonly Ingredient desertPotentBlueMeteor = new Ingredient("Desert_PotentBlueMeteorChunk", IngredientTier.High, 85, 50, 25, true);
    private static readonly Ingredient desertPotentGreenMeteor = new Ingredient("Desert_PotentGreenMeteorChunk", IngredientTier.High, 50, 25, 85, true);
    private static readonly Ingredient desertCactusLimb = new Ingredient("Desert_CactusLimb", IngredientTier.Low, 25, 40, 10, false);
    private static readonly Ingredient desertCactusFlower = new Ingredient("Desert_CactusFlower", IngredientTier.Low, 45, 10, 15, false);
    private static readonly Ingredient desertCactusJuice = new Ingredient("Desert_CactusJuice", IngredientTier.Low, 25, 55, 10, false);
    private static readonly Ingredient desertSucculent = new Ingredient("Desert_Succulent", IngredientTier.Low, 30, 10, 35, true);
    private static readonly Ingredient desertOregano = new Ingredient("Desert_Oregano", IngredientTier.Medium, 10, 65, 15, true);
    private static readonly Ingredient desertRosemary = new Ingredient("Desert_Rosemary", IngredientTier.Low, 15, 45, 10, true);


    private static readonly Fish desertRadioactiveFish = new Fish("Desert_RadioactiveFish", IngredientTier.Medium, 5, 70, 10, 0.5f);
    private static readonly Fish desertDryTrout = new Fish("Desert_DryTrout", IngredientTier.Medium, 15, 60, 15, 0.3f);
    private static readonly Fish desertCallousCatfish = new Fish("Desert_CallousCatfish", IngredientTier.Low, 15, 25, 40, 0.55f);
    private static readonly Fish desertSandFish = new Fish("Desert_SandFish", IngredientTier.High, 30, 40, 10, 0.3f);
    private static readonly Fish desertSweetScale = new Fish("Desert_Sweetscale", IngredientTier.Low, 65, 15, 25, 0.4f);

    private static readonly Animal desertLandfish = new Animal("Desert_Landfish", IngredientTier.Medium, 15, 30, 45, 2f);

    private static readonly Animal desertLizard = new Animal("Desert_Lizard", IngredientTier.Low, 15, 25, 35, 2f);
    private static readonly Animal desertGecko = new Animal("Desert_Gecko", IngredientTier.Low, 15, 25, 35, 2f);
    private static readonly Animal desertRabbit = new Animal("Desert_Rabbit", IngredientTier.Low, 25, 15, 45, 2f);

    private static readonly Bug desertTarantula = new Bug("Desert_Tarantula", IngredientTier.Low, 15, 25, 45);
    private static readonly Animal desertScorpion = new Animal("Desert_Scorpion", IngredientTier.Low, 0, 55, 30, 2f);

    /// <summary>
    /// The crystal sizes step up in tier (Small Low, Medium Medium, Large High), and their salty
    /// value rises 25, 30, 40 with them.
    /// </summary>
    private static readonly Ingredient iceCrystalSmall = new Ingredient("Ice_CrystalSmall", IngredientTier.Low, 5, 5, 25, true);
    private static readonly Ingredient iceCrystalMedium = new Ingredient("Ice_CrystalMedium", IngredientTier.Medium, 7, 7, 30, true);
    private static readonly Ingredient iceCrystalLarge = new Ingredient("Ice_CrystalLarge", IngredientTier.High, 10, 10, 40, true);
    private static readonly Ingredient iceCrystalFlowerBush = new Ingredient("Ice_CrystalFlowerBush", IngredientTier.Low, 30, 10, 10, false);
    private static readonly Ingredient iceCrystalBranch = new Ingredient("Ice_CrystalBranch", IngredientTier.Low, 10, 10, 30, true);
    private static readonly Ingredient iceCrystalPlumpkin = new Ingredient("Ice_CrystalPlumpkin", IngredientTier.Low, 10, 30, 10, false);


    private static readonly Animal iceSnowfish = new Animal("Ice_Snowfish", IngredientTier.Low, 15, 10, 30, 2f);

    private static readonly Animal iceLynx = new Animal("Ice_Lynx", IngredientTier.Medium, 10, 15, 40, 2f);


    private static readonly Animal iceCrudePrismaticBat = new Animal("Ice_CrudePrismaticBat", IngredientTier.Low, 5, 5, 50, 2f);

    private static readonly Animal iceDelicatePrismaticBat = new Animal("Ice_DelicatePrismaticBat", IngredientTier.Medium, 10, 10, 65, 2f);

    private static readonly Animal icePristinePrismaticBat = new Animal("Ice_PristinePrismaticBat", IngredientTier.High, 25, 25, 85, 2f);

    private static readonly Animal icePenguin = new Animal("Ice_Penguin", IngredientTier.High, 55, 15, 60, 2f);


    private static readonly Bug iceFrostBee = new Bug("Ice_FrostBee", IngredientTier.Low, 30, 5, 5);
    private static readonly Bug iceFrostWasp = new Bug("Ice_FrostWasp", IngredientTier.Medium, 40, 5, 5);
    private static readonly Bug iceFrostHornet = new Bug("Ice_FrostHornet", IngredientTier.High, 55, 5, 5);


    private static readonly Animal iceSaltCrabSmall = new Animal("Ice_SaltCrabSmall", IngredientTier.Low, 5, 5, 30, 2f);
    private static readonly Animal iceSaltCrabMedium = new Animal("Ice_SaltCrabMedium", IngredientTier.Medium, 5, 5, 40, 2f);
    private static readonly Animal iceSaltCrabLarge = new Animal("Ice_SaltCrabLarge", IngredientTier.High, 5, 5, 55, 2f);

    private static readonly Fish iceSeaUrchin = new Fish("Ice_SeaUrchin", IngredientTier.High, 25, 25, 25, 0.5f);
    private static readonly Fish iceCrystalTrout = new Fish("Ice_CrystalTrout", IngredientTier.Low, 15, 15, 40, 0.5f);
    private static readonly Fish iceCrystalShark = new Fish("Ice_CrystalShark", IngredientTier.Low, 18, 18, 65, 0.5f);
    private static readonly Fish iceShyShark = new Fish("Ice_ShyShark", IngredientTier.Low, 15, 15, 55, 0.8f);
    private static readonly Fish iceIceyTuna = new Fish("Ice_IceyTuna", IngredientTier.Low, 17, 17, 50, 0.5f);
    private static readonly Fish iceCrystalManOWar = new Fish("Ice_CrystalManOWar", IngredientTier.High, 25, 25, 25, 0.5f);
    private static readonly Fish iceCrystalJellyfish = new Fish("Ice_CrystalJellyfish", IngredientTier.High, 30, 30, 30, 0.5f);
    private static readonly Fish iceCrystalBoxJellyfish = new Fish("Ice_CrystalBoxJellyfish", IngredientTier.High, 45, 45, 45, 0.5f);
    private static readonly Fish iceBoldPuffer = new Fish("Ice_BoldPuffer", IngredientTier.Medium, 5, 30, 5, 0.3f);
    private static readonly Fish iceShyPuffer = new Fish("Ice_ShyPuffer", IngredientTier.Medium, 5, 40, 5, 0.3f);
    private static readonly Fish iceTimidPuffer = new Fish("Ice_TimidPuffer", IngredientTier.Medium, 5, 55, 5, 0.3f);

    /// <summary>
    /// Example with Plains_WasteWheat: Biome becomes Plains and Name becomes Waste Wheat. Sprites
    /// are requested at Items/WorldIngredients/Plains_WasteWheat,
    /// Items/InventoryIngredients/Plains_WasteWheatInv and
    /// Items/WorldIngredients/Plains_WasteWheatPicked. The file name must contain an underscore,
    /// because the second split part is read. Any text after a second underscore is dropped from
    /// both Biome and Name.
    /// </summary>
    public Ingredient(string fileName, IngredientTier tier, int sweet, int spicy, int salty, bool passable)
    {
        FileName = fileName;
        string[] splitFileName = fileName.Split('_');

        this.Biome = splitFileName[0];
        //Splits first with _ then SplitsUppercases - fixes bugs like WasteWheat
        Name = SplitUppercases(splitFileName[1]);
        Tier = tier;
        Spicy = spicy;
        Sweet = sweet;
        Salty = salty;
        isPassable = passable;

        // A missing world or inventory sprite leaves the property null and only logs; construction
        // and registration continue.
        WorldSprite = GetFileSprite(WORLD_PATH, fileName);
        if (WorldSprite == null)
        {
            Debug.Log("WorldSprite Image " + fileName + " did not load.");
        }

        InventorySprite = GetFileSprite(INV_PATH, fileName + "Inv");
        if (InventorySprite == null)
        {
            Debug.Log("InvSprite Image " + fileName + " did not load.");
        }

        // The picked variant is optional, and whether it exists alone decides isPickable.
        PickedSprite = GetFileSprite(WORLD_PATH, fileName + PICKED_EXTENSION);
        if (PickedSprite == null)
        {
            isPickable = false;
        } else {
            isPickable = true;
        }

        // The stored ID is Count - 1 after the append, which is this entry's index; the first
        // ingredient gets 0.
        IngredientList.Add(this);
        IngredientDict.Add(fileName, IngredientList.Count - 1);
    }

    /// <summary>
    /// Returns a sprite from the file path. Applies to all extending Scripted Names as well.
    /// </summary>
    /// <param name="path">The relative sprite path relative to resources. Should not include the filename, so it can be passed in as WORLD_PATH</param>
    /// <param name="fileName"></param>
    /// <returns><c>Sprite</c></returns>
    protected virtual Sprite GetFileSprite(string path, string fileName)
    {
        // Resources.Load returns null when no sprite exists at path + fileName, and the
        // constructor checks for that. Because the method is virtual, a derived type can change
        // where its sprites come from. The constructor calls it, so an override runs before that
        // derived type's own constructor body.
        return Resources.Load<Sprite>(path + fileName);
    }

    /// <summary>
    /// Resolves through IngredientDict rather than a stored index, so it returns -1 if FileName was
    /// changed to an unregistered name.
    /// </summary>
    public int GetID()
    {
        return GetIDByName(FileName);
    }

    /// <summary>
    /// This game has 2 names: FileName is the "Scripted" name, and Name is the "Human Readable" Name.
    /// When using a Scripted name, call this method
    /// </summary>
    /// <param name="name">Also known as the "FileName", this is what is actually in the EdibleId array and the InventoryArray</param>
    /// <returns> <c>Ingredient</c></returns>
    public static Ingredient GetIngredient(string name)
    {
        // Precondition: name must be a registered file name, because the ID from GetIDByName goes
        // straight to the list indexer. To test a name first, call GetIDByName, which returns -1
        // for unknown names.
        return IngredientList[GetIDByName(name)];
    }

    /// <summary>
    /// Inverse of GetIDByName. The id must be in 0..GetListLength() - 1, since it indexes the list
    /// directly.
    /// </summary>
    public static string GetFileName(int id)
    {
        return (IngredientList[id].FileName);
    }

    public static int GetListLength()
    {
        // Total registered entries; valid IDs run from 0 to this value minus one.
        return IngredientList.Count;
    }

    public override string ToString()
    {
        // Prints tier and flavors only. For example, Plains_Salt gives
        // Ing[Tier=Low,Spicy=22,Sweet=5,Salty=80].
        return string.Format("Ing[Tier={0},Spicy={1},Sweet={2},Salty={3}]", this.Tier, this.Spicy, this.Sweet, this.Salty);
    }

    /// <summary>
    /// Static helper function to split any name that contains uppercases e.g. CrunchyCabbage -> Crunchy Cabbage. Breaks acronyms.
    /// </summary>
    /// <param name="line">The string to edit</param>
    /// <returns><c>string</c></returns>
    private string SplitUppercases(string line)
    {
        // Appends a space after a character whenever the next one is uppercase, so no space is
        // ever added before the first character. Trace for ThumBerry: at i = 3 the next char B is
        // uppercase, so m is written with a trailing space, giving Thum Berry. An empty string
        // returns empty.
        string output = "";
        for (int i = 0; i < line.Length; i++)
        {
            // The last character has no successor, so this guard keeps line[i + 1] inside the
            // string.
            if (i != line.Length - 1)
            {
                if (char.IsUpper(line[i + 1]))
                {
                    output += line[i] + " ";
                }
                else
                {
                    output += line[i];
                }
            }
            else
            {
                output += line[i];
            }
        }
        return output;
    }

    public static int GetIDByName(string name)
    {
        // Unknown names log and return -1 instead of throwing, so callers must check for -1 before
        // using the result as an index. A null name makes Dictionary.ContainsKey throw.
        if (!IngredientDict.ContainsKey(name))
        {
            Debug.Log("ID not found for " + name);
            return -1;
        }
        return IngredientDict[name];
    }

    public static Ingredient GetIngredient(int id)
    {
        // The range check makes this the tolerant lookup. Out-of-range IDs, including the -1 from
        // GetIDByName, return null after a log line.
        if (id < 0 || id >= IngredientList.Count)
        {
            Debug.Log("Food id does not exist.");
            return null;
        }
        return IngredientList[id];
    }
}
