/*
 * On Awake, gives the NPCScript on this object either a random saved NPC or the main NPC with the
 * given name.
 */
using UnityEngine;

public class SetNpc : MonoBehaviour
{
    public bool generic;
    public string mainNpcName;

    private void Awake()
    {
        NPCScript npcScript = GetComponent<NPCScript>();
        if (generic)
        {
            npcScript.Init(SaveAndLoad.data.npcs[Random.Range(0, SaveAndLoad.data.npcs.Count)]);
            return;
        }

        npcScript.Init(SaveAndLoad.data.GetMainNpc(mainNpcName));
    }
}
