/*
 * Shows one character's journal entry, revealing the name, portrait and happiness text only after
 * the NPC has been met. Calling description fills the shared description box with the NPC's
 * recorded lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterItem : MonoBehaviour
{
    public Image NPC;
    public Text Name;
    public Text Likeness;
    public Text Description;
    public GameObject descriptionBox;

    public string npcName;
    public string likeness;
    public Sprite npc;
    public Sprite unknown;
    public NPC character;

    void Start()
    {
        descriptionBox = GameObject.Find("Canvas").transform.Find("JournalPanel/Background/Description").gameObject;
        Description = descriptionBox.GetComponentInChildren<Text>(true);
    }

    void Update()
    {
        // Any happiness above zero marks the character as met, and this component never resets the
        // flag.
        if(character.happinessLevel > 0)
        {
            character.haveMet = true;
        }

        if(character.haveMet)
        {
            Name.text = npcName;
            NPC.sprite = npc;
            Likeness.text = likeness;
        }
        else
        {
            Name.text = "Name: ?";
            NPC.sprite = unknown;
            Likeness.text = "Happiness: ?";
        }
    }

    public void description()
    {
        descriptionBox.SetActive(true);
        if (character.haveMet)
        {
            // Each entry of lastBark is written on its own line.
            Description.text = "";
            foreach (string Bark in character.lastBark)
            {
                Description.text += Bark + "\n";
            }
        }
        else
        {
            Description.text = "???";
        }
    }

}
