using UnityEngine;

public class NPCScript : MonoBehaviour
{
    #region Fields

    private BasicConversation basic;
    private UIDialogue uiDialogue;

    private const string AnimationPath = "Sprites/Animations/";
    #endregion

    #region Properties
    public NPC Npc { get; private set; }

    #endregion

    #region Unity Methods

    private void Awake()
    {
        basic = FindObjectOfType<BasicConversation>();
        uiDialogue = FindObjectOfType<UIDialogue>();
        // Sorting order comes from the spawn height, so NPCs lower on screen draw in front: for
        // y = 2.7 the order is -270. It is set once in Awake and does not follow later movement.
        GetComponent<SpriteRenderer>().sortingOrder = (int)(transform.position.y * -100);
    }

    #endregion

    #region Class Methods
    /// <summary>
    /// Initializes the NPC and finds the sprite based off the npc spriteId
    /// </summary>
    /// <param name="npc">npc you want to assign to the object</param>
    public void Init(NPC npc)
    {
        Npc = npc;
        // A null NPC only gets a placeholder name; Npc stays null, so EatDish and StartTalking
        // would throw on this object.
        if(Npc == null)
        {
            gameObject.name = "Null Npc";
            return;
        }
        gameObject.name = Npc.name;
        // The world sprite is looked up by spriteId, so every NPC needs a matching "NPC_<id>"
        // sprite under Resources.
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/NPCs/NPC_" + Npc.spriteId);
        // Only main NPCs get an animator controller, loaded by name from AnimationPath.
        if(NPC.IsMainNpc(Npc.name))
            GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(AnimationPath + Npc.name);
    }

    public bool EatDish(Dish dish)
    {
        return Npc.EatDish(dish);
    }

    /// <summary>
    /// Main NPCs who have reacted to a dish speak a flavour reaction; everyone else falls through
    /// to a random bark.
    /// </summary>
    public void StartTalking() {
        // Handle reactions to main characters
        if(Npc.name == "Maya" || Npc.name == "Penn" || Npc.name == "Calvin" || Npc.name == "Sao") {
            // The reaction is skipped while saltyValue is still Hungry, even if spice or
            // sweetness has changed.
            if(Npc.saltyValue != NPC.SaltyAmount.Hungry) {
                // Create string
                string line;

                // Get reaction
                const string path = "Dialogue/Reactions/";
                Sprite sprite;

                if(Npc.name == "Milton") {
                    sprite = Resources.Load<Sprite>("Sprites/NPCs/Portraits/Milton");
                } else {
                    NPC target = SaveAndLoad.data.GetMainNpc(Npc.name);
                    if(target == null) {
                        target = SaveAndLoad.data.GetNPC(Npc.name);
                    }
                    if(target != null) {
                        sprite = Resources.Load<Sprite>("Sprites/NPCs/Portraits/" + Npc.name);
                    } else {
                        sprite = Resources.Load<Sprite>("Sprites/NPCs/NPC_" + Npc.spriteId);
                    }
                }

                // Only one reaction line is shown. Spice is checked first, then salt, then
                // sweetness, so a dish that is both too spicy and too salty only mentions spice.
                if(Npc.spiceValue == NPC.SpicyAmount.Low) {
                    line = Resources.Load<TextAsset>(path + Npc.name + "/NotSpicy").text;
                } else if(Npc.spiceValue == NPC.SpicyAmount.High) {
                    line = Resources.Load<TextAsset>(path + Npc.name + "/TooSpicy").text;
                } else if(Npc.saltyValue == NPC.SaltyAmount.Low) {
                    line = Resources.Load<TextAsset>(path + Npc.name + "/NotSalty").text;
                } else if(Npc.saltyValue == NPC.SaltyAmount.High) {
                    line = Resources.Load<TextAsset>(path + Npc.name + "/TooSalty").text;
                } else if(Npc.sweetValue == NPC.SweetAmount.Low) {
                    line = Resources.Load<TextAsset>(path + Npc.name + "/NotSweet").text;
                } else if(Npc.sweetValue == NPC.SweetAmount.High) {
                    line = Resources.Load<TextAsset>(path + Npc.name + "/TooSweet").text;
                } else {
                    // This line is shown when all three flavours are neither Low nor High.
                    line = "This person's too busy eating to talk right now.";
                }

                uiDialogue.AddLine(Npc.name, sprite, EDialogueSpeed.Fast, line, Npc.npcVoice);
                uiDialogue.Play();
                return;
            }
        }
        // Handle all non-critical NPCs and critical NPCs that haven't reacted to a dish yet
        basic.ShowBark(Npc);
    }
    #endregion
}
