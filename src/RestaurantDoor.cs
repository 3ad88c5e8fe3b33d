/*
 * When the player enters the trigger holding at least three ingredients, moves every NPC to a
 * numbered RestaurantNPCSpawn object and teleports the player and the camera to the RestaurantDoor
 * object. It also stops the camera from following and advances the day through
 * DayController.IncrementTime.
 */
using UnityEngine;

public class RestaurantDoor : MonoBehaviour
{
    private GameObject restaurantEntrance;
    private DayController dayManager;

    void Start()
    {
        restaurantEntrance = GameObject.Find("RestaurantDoor");
        dayManager = FindObjectOfType<DayController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;

        if(other.tag == "Player")
        {
            int numFound = 0;
            InventoryController inventory = other.GetComponent<InventoryController>();
            // Counts the non-null inventory entries; with fewer than three, the door does nothing.
            for(int i = 0; i < inventory.Inventory.Length; ++i)
            {
                if(inventory.Inventory[i] != null)
                {
                    ++numFound;
                }
            }

            if(numFound >= 3)
            {
                NPCScript[] npcs = FindObjectsOfType<NPCScript>();

                for(int i = 0; i < npcs.Length; ++i)
                {
                    // Spawn points are looked up by index, so objects named RestaurantNPCSpawn0 up
                    // to one less than the NPC count must exist.
                    npcs[i].transform.position = GameObject.Find("RestaurantNPCSpawn" + i).transform.position;
                }

                other.transform.position = restaurantEntrance.transform.position;
                Camera.main.transform.position = new Vector3(restaurantEntrance.transform.position.x, restaurantEntrance.transform.position.y, -10);
                Camera.main.GetComponent<CameraFollow>().enabled = false;

                dayManager.IncrementTime();
            }
        }
    }
}
