/*
 * When the player enters this trigger the day ends: each main NPC present whose preference entry
 * for its current happiness level has a cutscene flagged for today gets that cutscene played, and
 * the day advances when such a cutscene finishes, or at once if none played.
 */
using UnityEngine;

public class EndDay : MonoBehaviour
{
    NPCScript[] nNPC;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject target = collision.gameObject;
        bool regCutscene = true;

        nNPC = FindObjectsOfType<NPCScript>();
        if (target.tag == "Player")
        {
            for (int i = 0; i < nNPC.Length; i++)
            {
                NPC temp = nNPC[i].Npc;
                if (NPC.IsMainNpc(temp.name))
                {
                    Debug.Log($"{temp.haveMet}\n{temp.happinessLevel}");
                    // Preferences are indexed by happiness level minus one, so level 1 reads entry
                    // 0.
                    if (temp.prefs[temp.happinessLevel - 1].CutsceneToday)
                    {
                        Debug.Log($"{temp.name}'s cutscene {temp.happinessLevel - 1} should be playing cutscene");
                        if (Resources.Load<GameObject>("Dialogue/Cutscenes/" + temp.name + "Scene" + (temp.happinessLevel - 1) + "/Cutscene"))
                        {
                            // add cutscene object to the scene
                            GameObject obj = Instantiate(Resources.Load<GameObject>("Dialogue/Cutscenes/" + temp.name + "Scene" + (temp.happinessLevel - 1) + "/Cutscene"));
                            Cutscene cutscene = obj.GetComponent<Cutscene>();
                            // play cutscene
                            cutscene.Play();
                            // invoke event when cutscene is done
                            regCutscene = false;
                            cutscene.finishCutscene += FindObjectOfType<DayController>().IncrementTime;
                        }
                        // The flag is cleared even when no cutscene resource exists, so that
                        // cutscene is not tried again.
                        temp.prefs[temp.happinessLevel - 1].CutsceneToday = false;
                    }
                }
            }
            if (regCutscene)
            {
                FindObjectOfType<DayController>().IncrementTime();
            }
        }
    }
}
