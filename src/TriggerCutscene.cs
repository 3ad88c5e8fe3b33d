/*
 * When any collider enters the trigger, instantiates the cutscene prefab named by cutsceneName
 * from Resources and plays it.
 */
using UnityEngine;

public class TriggerCutscene : MonoBehaviour
{
    public string cutsceneName;

    void OnTriggerEnter2D(Collider2D other)
    {
        GameObject cutscene = Instantiate(Resources.Load<GameObject>("Dialogue/Cutscenes/" + cutsceneName + "/Cutscene"));
        Cutscene s = cutscene.GetComponent<Cutscene>();
        s.Play();
    }
}
