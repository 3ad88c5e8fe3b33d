/*
 * Repopulates the NPCs each new day. Every existing NPCScript object is destroyed, then one main
 * NPC and enough ordinary NPCs to fill four spawn points are instantiated from the prefab. Each is
 * initialised with data from the save lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class NPCSpawningRegion : MonoBehaviour
{
    public GameObject npcPrefab;
    private const int TOTAL_NPCS = 4;
    private List<NPC> mainNpcs;
    private List<NPC> npcs;

    [SerializeField]
    private GameObject[] spawnLoc;

    private void OnEnable()
    {
        // Paired with OnDisable, so a disabled or destroyed region no longer receives the new-day
        // event.
        DayController.OnNewDay += SpawnNPC;
    }

    private void OnDisable()
    {
        DayController.OnNewDay -= SpawnNPC;
    }

    private void Awake()
    {
        // Keeps references to the lists in the save data rather than copies of them.
        mainNpcs = SaveAndLoad.data.mainNpcs;
        npcs = SaveAndLoad.data.npcs;
    }

    private void SpawnNPC()
    {
        NPCScript[] currentNpcs = FindObjectsOfType<NPCScript>();
        foreach (NPCScript npc in currentNpcs) {
			Destroy(npc.gameObject);
		}
        if (spawnLoc.Length != TOTAL_NPCS)
        {
            Debug.Log("Spawn location and NPC amount doesn't match");
        }

        int mainNpcAmount = 1;
        int i = 0;
        List<NPC> pickedNPCs = new List<NPC>();
        // Draws until it has mainNpcAmount distinct main NPCs, redrawing on duplicates; with the
        // amount 1, the first draw is taken.
        while (i < mainNpcAmount)
        {
            int randIndex = Random.Range(0, mainNpcs.Count);
            if (!pickedNPCs.Contains(mainNpcs[randIndex]))
            {
                pickedNPCs.Add(mainNpcs[randIndex]);
                i++;
            }
        }
        int index = 0;
        for (; index < pickedNPCs.Count; index++) {
			Vector3 spawnPoint = new Vector3 (spawnLoc [index].transform.position.x, spawnLoc [index].transform.position.y, 0);
			NPCScript npc = Instantiate (npcPrefab, spawnPoint, Quaternion.identity).GetComponent<NPCScript>();
			npc.Init (pickedNPCs [index]);
		}
        // After clearing, ordinary NPCs are checked only against each other. index carries on from
        // the main NPCs, so they fill the remaining spawn points, indexes 1 to 3 when one main NPC
        // was placed.
        pickedNPCs.Clear();
        while (index < TOTAL_NPCS)
        {
            int randIndex = Random.Range(0, npcs.Count);
            NPC newNPC = npcs[randIndex];
            if (!pickedNPCs.Contains(newNPC))
            {
                pickedNPCs.Add(newNPC);
                Vector3 spawnPoint = new Vector3(spawnLoc[index].transform.position.x, spawnLoc[index].transform.position.y, 0);
                NPCScript npc = Instantiate(npcPrefab, spawnPoint, Quaternion.identity).GetComponent<NPCScript>();
                npc.Init(newNPC);
                index++;
            }
        }
    }
}
