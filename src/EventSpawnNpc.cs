/*
 * Spawns a Base NPC prefab for a cutscene and initializes it with NPC data. It uses either a
 * random generic NPC or the main NPC whose name matches. The object is placed at spawnPos or the
 * origin, named, parented under the enclosing Cutscene, and the event completes on its first
 * update.
 */
using UnityEngine;

public class EventSpawnNpc : EventBase
{
    public string name;
    public Transform spawnPos;
    public bool generic;

    public override void OnStart(){
        NPC npcInstance = null;
        if (generic) {
            npcInstance = GetGenericNpc();
        } else {
            // An unmatched name passes null to NPCScript.Init.
            npcInstance = GetNpc(name);
        }
        GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Base NPC"), spawnPos == null ? Vector3.zero : spawnPos.position, Quaternion.identity);
        obj.GetComponent<NPCScript>().Init(npcInstance);
        obj.name = name;
        Transform cutsceneTrans = GetComponentInParent<Cutscene>().transform;
        obj.transform.SetParent(cutsceneTrans, true);
    }

    public override void OnUpdate()
    {
        if (IsCompleted) { return; }
        OnCompleted();
    }
    
    private NPC GetNpc(string name) {
        for (int i = 0; i < SaveAndLoad.data.mainNpcs.Count; i++) {
            if(SaveAndLoad.data.mainNpcs[i].name == name) {
                return SaveAndLoad.data.mainNpcs[i];
            }
        }
        return null;
    }

    private NPC GetGenericNpc() {
        // The integer Random.Range excludes its upper bound, so any index of npcs can be picked.
        int rand = Random.Range(0, SaveAndLoad.data.npcs.Count);
        return SaveAndLoad.data.npcs[rand];
        
    }
}
