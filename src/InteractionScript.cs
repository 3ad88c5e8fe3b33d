/*
 * Handles the player's interact and journal keys. On the Interact button it box-casts against the
 * Interactable layer in the facing direction read from PlayerMovement. It then acts on the hit
 * object's tag: it picks up an item into InventoryController, starts an NPC conversation, begins a
 * fishing cast or starts a bug minigame. Fishing runs as a coroutine that waits for the cast
 * animation, plays the cast sound halfway through and then raises the static OnFishStart event.
 * Enable and Disable gate only the Interact button, so the journal toggle and the T key still
 * work.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Tilemaps;
public class InteractionScript : MonoBehaviour
{
    public float interactDistance = 1f;
    public delegate void FishEvent();
    /// <summary>
    /// Static, so listeners on any object receive it; Interact treats a null event, with no
    /// subscriber, as being outside a fishing zone.
    /// </summary>
    public static event FishEvent OnFishStart;

    private bool canInteract;
    private bool journalActive;
    private bool casting;

    
    private InventoryController inventory;
	private PlayerMovement movement;
	private BoxCollider2D coll;
    Tilemap waterTile;
    GameObject canvas;
    GameObject journal;
    private Animator anim;
    private RaycastHit2D hit;
    void Start()
	{
        waterTile = GameObject.Find("Water").GetComponent<Tilemap>();
        inventory = GetComponent<InventoryController>();
        movement = GetComponent<PlayerMovement>();
        anim = GetComponent<Animator>();
        coll = GetComponent<BoxCollider2D>();
        canvas = GameObject.Find("Canvas");
        journal = canvas.transform.Find("JournalPanel").gameObject;
        
        canInteract = true;
        journalActive = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            GetComponent<InventoryController>().RemoveIngredient();
        }

       if (Input.GetButtonDown("Interact") && canInteract)
        {               
            // The cast box is half the sprite's width and its full height; for example, a 1 by 2
            // sprite casts a 0.5 by 2 box.
            float width = GetComponent<SpriteRenderer>().size.x / 2;
            float height = GetComponent<SpriteRenderer>().size.y;
            Vector2 size = new Vector2(width, height);
            Vector2 direction = Vector2.zero;
            if (movement.dir == PlayerMovement.direction.UP) direction = Vector2.up;
            if (movement.dir == PlayerMovement.direction.DOWN) direction = Vector2.down;
            if (movement.dir == PlayerMovement.direction.LEFT) direction = Vector2.left;
            if (movement.dir == PlayerMovement.direction.RIGHT) direction = Vector2.right;

            // Only the first hit within interactDistance along the direction is used.
            hit = Physics2D.BoxCast(coll.transform.position, size, 0f, direction,
                                                                   interactDistance,
                                                                   LayerMask.GetMask("Interactable"));
            if (hit.collider != null)
            {
     
                Interact(hit.collider.gameObject);
            }
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            if (!journalActive)
            {
                journal.SetActive(true);
                AudioLibrary.Play(AudioName.JournalOpen);
                journalActive = true;
            }
            else
            {
                journal.SetActive(false);
                AudioLibrary.Play(AudioName.JournalClose);
                journalActive = false;
            }
        }
    }
    void Interact(GameObject other)
    {

        // Pickup is skipped when the item count already equals InventorySize.
        if (other.tag  == "Item" && inventory.GetNumItems() != inventory.InventorySize)
        {
            Ingredient ingredient = other.GetComponent<Resource>().PickupIngredient();
            ingredient.isFound = true;
            if (inventory.AddIngredient(ingredient))
            {
                UIItemIndicator.DisplayText(ingredient.Name);
                // Objects whose ingredient is pickable stay in the scene; the others are removed
                // once the pickup succeeds.
                if (!ingredient.isPickable)
                {
                    Destroy(other);
                }
            }
            else
            {
                Debug.Log("Failed to pick up");
            }
        }
        if (other.tag == "Person")
        {
            Debug.Log("Person Hit");
            other.GetComponent<NPCScript>().StartTalking();
        }

        // A cast in progress ignores further Interact at the water.
        if (other.tag == "Water" && !casting)
        {
            if (OnFishStart != null)
            {
                // casting is cleared at the end of FishStart, just before the event fires.
                casting = true;
                anim.SetTrigger("casting");
                StartCoroutine(FishStart());
            }
            else
                Debug.Log("Not in a Fishing Zone");
        }

        if (other.tag == "BugMinigame")
        {
            other.GetComponent<MinigameRegion>().StartMinigame();
        }
    }

    IEnumerator FishStart()
    {

		// Waits frame by frame until layer 0 is in one of the four fishing clips, because the
		// trigger set in Interact may take frames to reach them.
		string currClip = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
		
		while(currClip != "FishLeft" && currClip != "FishRight" 
			&& currClip != "FishUp" && currClip != "FishDown")
		{
			yield return null;
			currClip = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
		}

		// Half the clip length is waited twice, so the cast sound lands mid-animation; a 1 second
		// clip plays it at 0.5 seconds and fires OnFishStart at 1 second.
		float halfCastTime = anim.GetCurrentAnimatorClipInfo(0)[0].clip.length / 2;
		yield return new WaitForSeconds(halfCastTime);

		AudioLibrary.Play(AudioName.FishCast);

		yield return new WaitForSeconds(halfCastTime);
		casting = false;
		OnFishStart();
	}

    public void Enable()
    {
        canInteract = true;
    }
    public void Disable()
    {
        canInteract = false;
    }
}
