/*
 * Removes any object tagged Item that enters this trigger and lowers FishSpawner's live count, so
 * a new fish can spawn.
 */
using UnityEngine;

public class FishMinigameBound : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        var collider = collision.gameObject;

        if (collider.tag == "Item")
        {
            GameObject.Destroy(collider);
            FishSpawner.FishCount--;
        }
    }
}
