/*
 * Serializable store of NPCs: main story NPCs and generic ones. Generate fills a new instance with
 * the four main NPCs and ten randomly named generic NPCs, then returns it. GetMainNpc and GetNPC
 * return the first entry in their list with an exact name match, or null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameData
{
    public List<NPC> mainNpcs = new List<NPC>();

    //generic npcs
    public List<NPC> npcs = new List<NPC>();

    public GameData() {}

    public GameData Generate() {

        mainNpcs.Add(NPC.NOMAD);
        mainNpcs.Add(NPC.SCAVENGER);
        mainNpcs.Add(NPC.WOODSMAN);
        mainNpcs.Add(NPC.SAO);

        List<string> names = new List<string>();
        for (int i = 0; i < 10; i++) {
            string name = "";
            // Redraws until the name is unused, so NPC.NAMES needs at least ten distinct names for
            // the loop to end.
            do {
                name = NPC.NAMES[Random.Range(0, NPC.NAMES.Length)];
            } while (names.Contains(name));
            names.Add(name);   
            // Integer Random.Range excludes its upper bound, so the number argument is 5 to 11 and
            // the voice is one of AudioName values 15 to 19.
            NPC npc = NPC.GenerateNpc(name, Random.Range(5, 12), (AudioName)Random.Range(15, 20)); 
            npcs.Add(npc);   
        }

        return this;
    }

    public NPC GetMainNpc(string name) {
        foreach (var i in mainNpcs) {
            if (i.name == name) {
                return i;
            }
        }
        return null;
    }

    public NPC GetNPC(string name) {
        foreach (var i in npcs) {
            if (i.name == name) {
                return i;
            }
        }
        return null;
    }


}
