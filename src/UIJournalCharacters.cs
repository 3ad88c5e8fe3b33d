/*
 * Fills the journal's character page from the save data on start. Each main NPC gets a
 * CharacterMainItem under mainPanel, with its happiness level. Each other NPC gets a CharacterItem
 * placed alternately in the left and right columns. Sprites load from Resources by sprite id, e.g.
 * id 3 loads "Sprites/NPCs/NPC_3".
 */
using UnityEngine;

public class UIJournalCharacters : MonoBehaviour
{
    private NPC npc;
    private SpriteRenderer Image;
    public GameObject CharacterItem;
    public GameObject CharacterMainItem;
    public GameObject mainPanel;
    public GameObject leftGenericPanel;
    public GameObject rightGenericPanel;

    // Start is called before the first frame update
    void Start()
    {
        foreach (NPC n in SaveAndLoad.data.mainNpcs)
        {
            GameObject item = Instantiate(CharacterMainItem);
            UICharacterItem cm = item.GetComponent<UICharacterItem>();
            cm.npcName = n.name;
            cm.npc = Resources.Load<Sprite>("Sprites/NPCs/NPC_" + n.spriteId);
            cm.likeness = "Happiness Level: " + n.happinessLevel;
            cm.character = n;
            item.transform.parent = mainPanel.transform;
            item.transform.localScale = Vector3.one;
        }

        int inc = 0;
        foreach (NPC n in SaveAndLoad.data.npcs)
        {
            GameObject thing = Instantiate(CharacterItem);
            UICharacterItem c = thing.GetComponent<UICharacterItem>();
            c.npcName = n.name;
            c.npc = Resources.Load<Sprite>("Sprites/NPCs/NPC_" + n.spriteId);
            c.character = n;
            // Even indices go left and odd ones right, so 0, 2 and 4 fill the left column and 1
            // and 3 the right.
            if (inc % 2 == 0)
            {
                thing.transform.parent = leftGenericPanel.transform;
            }
            else if (inc % 2 == 1)
            {
                thing.transform.parent = rightGenericPanel.transform;
            }
            thing.transform.localScale = Vector3.one;
            inc++;
        }

    }
}
