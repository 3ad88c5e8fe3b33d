/*
 * Trigger on a boat that teleports an entering Player-tagged object: PlainsBoat sends it three
 * units below IceBoat, and IceBoat sends it three units above PlainsBoat.
 */
using UnityEngine;

public class BoatTeleportation : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;

        if (other.tag == "Player")
        {
            if (name == "PlainsBoat")
            {
                other.transform.position = GameObject.Find("IceBoat").transform.position + new Vector3(0f, -3f, 0f);
            }
            else if (name == "IceBoat")
            {
                other.transform.position = GameObject.Find("PlainsBoat").transform.position + new Vector3(0f, 3f, 0f);
            }
        }
    }
}
