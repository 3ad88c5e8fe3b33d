/*
 * Shows the four biome entries of the journal map, each either revealed or hidden. The static seen
 * flags are the only input. Update rewrites every biome's description, title, ingredient-biome
 * label and picture from them each frame, so setting a flag from anywhere shows the entry on the
 * next frame without calling into this script. A hidden biome shows "???" in all three texts and
 * the Unknown sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIJournalMap : MonoBehaviour
{
    //images
    public Image Ice;
    /// <summary>
    /// Together with Ice above, these Image slots get their biome's sprite when seen and Unknown
    /// otherwise.
    /// </summary>
    public Image Forest;
    public Image Desert;
    public Image Plains;

    //texts
    public Text iceDes;
    /// <summary>
    /// Description bodies; the long text for a biome is written only while its flag is set.
    /// </summary>
    public Text forestDes;
    public Text desertDes;
    public Text plainsDes;

    //titles
    public Text iceText;
    /// <summary>
    /// The titles, and the ingredient-page biome labels below, both show the biome's name or "???".
    /// </summary>
    public Text forestText;
    public Text desertText;
    public Text plainsText;

    //ingredient biome
    public Text ingIce;
    public Text ingForest;
    public Text ingDesert;
    public Text ingPlains;

    //Sprites
    public Sprite Unknown;
    /// <summary>
    /// Revealed pictures, one per biome, swapped in for Unknown once the matching flag is true.
    /// </summary>
    public Sprite ice;
    public Sprite forest;
    public Sprite desert;
    public Sprite plains;


    //Seen by Player
    public static bool seenIce;
    public static bool seenForest;
    public static bool seenDesert;
    public static bool seenPlains;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Every biome follows the same pattern: the seen branch writes the full texts and sprite,
        // and the other branch writes placeholders, so turning a flag back to false hides the
        // entry again.
        if (seenIce)
        {
            iceDes.text = "It gives fun and happy vibes for the most part but rumors of a beast that got spread around." +
                "There are signs of an animal wrecking things in the biome (half eaten ingredients, pieces of cloth stuck around, blood at some point?, silhouettes people swear they saw, y’know, signs). " +
                "There are geysers that started up one fine day and that led to certain fruits growing around the geysers, they can only be found here. " +
                "They get very warm at first but unbearably hot as you go further in this area.There is a blizzard in a part of the ice biome that is blown by the north wind, " +
                "a mysterious force people made up to fool younglings, it’s just a heavily radiated area where it’s just severely cold.";
            iceText.text = "Ice";
            ingIce.text = "Ice";
            Ice.sprite = ice;
        }
        else
        {
            // Placeholder state, which is also what a biome shows before its flag is first set.
            iceDes.text = "???";
            iceText.text = "???";
            ingIce.text = "???";
            Ice.sprite = Unknown;
        }
        // Forest follows the same pattern with its own texts and sprite.
        if (seenForest)
        {
            forestDes.text = "There’s a dark patch that leads to the forest. It is very eerie and while it can be traversed in the dark, " +
                "it is not safe to do so. A lantern or a torch helps a lot in this area. Once you get to the forest however, you are greeted with a pleasant yet eerie forest. " +
                "There are animals and different fruits and ingredients in this area. The Forest has a tree that sprouted many ages ago that serves a mysterious purpose. There is also a wooden house " +
                "near a stream in the north east part of the forest that once housed a family, it is now abandoned. Just past the stream is a patch of woods, " +
                "filled with trees which were once people. There is mystery to it";
            forestText.text = "Forest";
            ingForest.text = "Forest";
            Forest.sprite = forest;
        }
        else
        {
            forestDes.text = "???";
            forestText.text = "???";
            ingForest.text = "???";
            Forest.sprite = Unknown;
        }
        // The desert description ends with a separate rumors paragraph, split off by blank lines.
        if (seenDesert)
        {
            desertDes.text = "The desert area was once a bustling city with many roads and pathways, that was until an especially large meteor hit the nearby sand dunes. " +
                "It caused a rupture that created a ravine that sucked up much of the city, with the rest of the city alongside the other man made objects (light post, cars, signs). " +
                "Up until a certain point the desert was too radioactive to explore, however it has recently become easier to resist the radiation and as such there has been an " +
                "increase of scavengers here. The glass craters formed provide a popular source of materials. The strange oasis exist deep in the desert that is a beacon of hope " +
                "for those lost in it. Many strange items can be found here due to the concentration of radiation. The city is buried up to the rooftop and the only possible " +
                "entrance is in the ravine. There are plenty of items to scavenge from this area and food to gather, both created from the radiation as well as remnants of the old city. " +
                "There are traces of other people exploring the area by footprints but other then that it seems this place remains mostly untouched." +
                "\n\nRumors of survivors of the city that lived prospered. Scavengers goes to seek this gold. Increasing spikes of radiation" +
                "\n";
            desertText.text = "Desert";
            ingDesert.text = "Desert";
            Desert.sprite = desert;
        }
        else
        {
            desertDes.text = "???";
            desertText.text = "???";
            ingDesert.text = "???";
            Desert.sprite = Unknown;
        }
        if (seenPlains)
        {
            // Plains has a one-line description, unlike the other three.
            plainsDes.text = "Plains are Cool";
            plainsText.text = "Plains";
            ingPlains.text = "Plains";
            Plains.sprite = plains;
        }
        else
        {
            plainsDes.text = "???";
            plainsText.text = "???";
            ingPlains.text = "???";
            Plains.sprite = Unknown;
        }
    }
}
