/*
 * Plays one dialogue script stored in a text resource. OnStart loads the script at
 * Dialogue/Cutscenes/<cutsceneName>/<dialogueNumber>, works out a portrait and voice for each
 * line's speaker, and queues every line in UIDialogue before calling Play once. OnUpdate then
 * completes the event when UIDialogue stops showing.
 */
using UnityEngine;

public class EventDialogue : EventBase
{
    public string cutsceneName;
    public int dialogueNumber;

    private UIDialogue uiDialogue;

    public override void OnStart(){
		uiDialogue = FindObjectOfType<UIDialogue>();

		string cutscenePath = "Dialogue/Cutscenes/" + cutsceneName + "/" + dialogueNumber;
		TextAsset script = Resources.Load<TextAsset>(cutscenePath);
		string[] lines = script.text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

		foreach (string line in lines) {
			// Each line must be "name:speed:text"; empty lines, such as after a trailing newline,
			// are skipped. A line with fewer than three parts throws on blocks[2]. Any colon inside
			// the text cuts the text off at that colon.
			string[] blocks = line.Split(':');
			string npcName = blocks[0].Trim();
			Sprite portrait = null;
			AudioName voice = AudioName.NPCVoice_mediumMale;
            // Milton gets a fixed portrait and the default medium male voice, and is not looked up
            // in the NPC lists.
            if (npcName == "Milton") {
				portrait = Resources.Load<Sprite>("Sprites/NPCs/Portraits/Milton");
            } else
            {
                NPC mainNpc = SaveAndLoad.data.GetMainNpc(npcName);
                // When the speaker is not a main NPC, the generic list supplies only a voice, and
                // "Girl" is given the Maya portrait with the high female voice.
                if (mainNpc == null)
                {
                    mainNpc = SaveAndLoad.data.GetNPC(npcName);
                    if (mainNpc != null) {
                        voice = mainNpc.npcVoice;
                    }
                    if (npcName == "Girl") {
                        portrait = Resources.Load<Sprite>("Sprites/NPCs/Portraits/Maya");
                        voice = AudioName.NPCVoice_highFemale;
                    }
                }
                // Any speaker found in either list gets the portrait named after it and its own
                // voice, which overrides the "Girl" choices if a generic NPC with that name
                // exists.
                if(mainNpc != null)
                {
                    portrait = Resources.Load<Sprite>("Sprites/NPCs/Portraits/" + npcName);
                    voice = mainNpc.npcVoice;
                }
            }
			EDialogueSpeed dialogueSpeed = EDialogueSpeed.Medium;
			int num;
			// A numeric speed field is cast straight to EDialogueSpeed; anything non-numeric keeps
			// Medium.
			if (int.TryParse(blocks[1].Trim(), out num)) {
				dialogueSpeed = (EDialogueSpeed)num;
			}
			uiDialogue.AddLine(npcName, portrait, dialogueSpeed, blocks[2].Trim(), voice);
		}
		uiDialogue.Play();
	}

    public override void OnUpdate(){
        if (IsCompleted) { return; }
        if(!uiDialogue.Showing)
        {
            OnCompleted();
        }
    }
}
