/*
 * Instantiates prefab at spawnPos, or at the origin without one, and parents it under the
 * enclosing Cutscene, keeping world position.
 */
using UnityEngine;

public class EventSpawn : EventBase {
    public GameObject prefab;
    /// <summary>
    /// Hides the inherited object name, so the spawned object takes this value and can be found by
    /// name later.
    /// </summary>
    public new string name;
    public Transform spawnPos;

    public override void OnStart() {
        GameObject obj = Instantiate(prefab, spawnPos == null ? Vector3.zero : spawnPos.position, Quaternion.identity);
        obj.name = name;
        Transform cutsceneTrans = GetComponentInParent<Cutscene>().transform;
        obj.transform.SetParent(cutsceneTrans, true);
    }

    public override void OnUpdate() {
        if (IsCompleted) { return; }
        OnCompleted();
    }
}
