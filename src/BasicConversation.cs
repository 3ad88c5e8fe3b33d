/*
 * Builds an NPC's dialogue from text resources and hands it to the dialogue UI: ShowDialogue picks
 * a resource path from the conversation state and the NPC, chooses one random line and splits it
 * into speaker entries, and each entry is parsed into actor, portrait, speed and text before
 * UIDialogue.Play runs them. A line holding several speakers separates them with '|', and each
 * part follows the form actor:speed:text.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasicConversation : MonoBehaviour
{
    #region Fields
    private List<string> convoStrings = null;
    private UIDialogue uiDialogue;
    #endregion

    #region Unity Functions

    private void Awake()
    {
        uiDialogue = FindObjectOfType<UIDialogue>();
    }

    #endregion

    #region Class Functions
    private string GetRandomLine()
    {
        return convoStrings[Random.Range(0, convoStrings.Count)];
    }

    public void ShowBark(NPC npc)
    {
        ShowDialogue(npc, ConvoState.Bark);
    }

    public void ShowDialogue(NPC npc, ConvoState state)
    {
        string convoState = ConvoStatetoString(state);
        string path = "Dialogue/" + convoState + "/";
        // For main NPCs, a missing file for the current happiness level falls back to level 0;
        // every other NPC shares the Generic file.
        if (NPC.IsMainNpc(npc.name))
        {
            if(Resources.Load(path + npc.name + "/" + npc.happinessLevel) == null)
                path += npc.name + "/0";
            else
                path += npc.name + "/" + npc.happinessLevel;
        }
        else
        {
            path += "Generic";
        }

        // Each line of the TextAsset is one option; empty lines, such as after a trailing newline,
        // are no option.
        convoStrings = new List<string>(Resources.Load<TextAsset>(path).text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        // The NPC keeps the full list of options just loaded, not only the chosen one.
        npc.lastBark = convoStrings;
        string option = GetRandomLine();

        if(option.Contains("|"))
        {
            string[] ops = option.Split('|');
            foreach(string line in ops)
            {
                ParseAddLine(npc, line.Trim());
            }

        }
        else
        {
            ParseAddLine(npc, option);
        }
        uiDialogue.Play();
    }

    private void ParseAddLine(NPC npc, string line)
    {
        string[] args = line.Split(':');
        string actor = args[0].Trim();
        Sprite portrait;
        AudioName voice = npc.npcVoice;

        // The portrait comes from the actor field only for Milton; for any other actor the
        // portrait and voice are those of the NPC passed in, looked up first among main NPCs and
        // then among all saved NPCs.
        if (actor == "Milton")
        {
            portrait = Resources.Load<Sprite>("Sprites/NPCs/Portraits/Milton");
        }
        else
        {
            NPC target = SaveAndLoad.data.GetMainNpc(npc.name);
            if (target == null)
                target = SaveAndLoad.data.GetNPC(npc.name);

            if (target != null)
                voice = target.npcVoice;

            if (target != null)
                portrait = Resources.Load<Sprite>("Sprites/NPCs/Portraits/" + npc.name);
            else
                portrait = Resources.Load<Sprite>("Sprites/NPCs/NPC_" + npc.spriteId);
        }

        EDialogueSpeed speed = EDialogueSpeed.Medium;
        int res = 0;
        // A speed field that isn't an integer leaves Medium; an integer is cast straight to the
        // enum.
        if (int.TryParse(args[1].Trim(), out res))
        {
            speed = (EDialogueSpeed)res;
        }

        uiDialogue.AddLine(actor, portrait, speed, args[2].Trim(), voice);
    }

    private string ConvoStatetoString(ConvoState state)
    {
        switch(state)
        {
            case ConvoState.Bark:
                return "Bark";
            case ConvoState.Hate:
                return "Hate";
            case ConvoState.Like:
                return "Like";
            case ConvoState.Cutscene:
                return "Cutscene";
            default:
                return "";
        }
    }
    #endregion

    #region Enums

    public enum ConvoState
    {
        Bark,
        Like,
        Hate,
        Cutscene
    };

    #endregion
}
