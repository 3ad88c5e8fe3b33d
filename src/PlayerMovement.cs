/*
 * Moves the player from raw axis input each frame and keeps the animator and a facing direction in
 * step. While walking, it shifts the Rigidbody by the input times walkSpeed divided by 50, records
 * dir for other components such as InteractionScript, and sets the x, y, dir and moving animator
 * parameters. Freeze stops this processing and clears the walking state until Unfreeze is called.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public enum direction{LEFT, RIGHT, UP, DOWN}

	private Rigidbody2D rb;
	private Animator anim;
	private SpriteRenderer sr;
    private BoxCollider2D playerCollider;

    [SerializeField]
    float walkSpeed = 3;

    private bool movementActive = true;
	public bool walking;
	private float horizontal;
	private float vertical;
	public direction dir = direction.LEFT;

    public void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        playerCollider = GetComponent<BoxCollider2D>();
	}

    public void Update()
    {

        if (!movementActive) return;
        // Manage Sorting
        float lowestPoint = transform.position.y + playerCollider.offset.y;
        // Lower y means a higher sortingOrder, so things lower on screen draw in front. Example: y
        // = 2 gives -200, and y = 1 gives -100.
        sr.sortingOrder = (int)(lowestPoint * -100f);

        // Act on Axis input
        horizontal = Input.GetAxisRaw("Horizontal");
        vertical = Input.GetAxisRaw("Vertical");
        
        if(horizontal == 0 && vertical == 0)
        {
            anim.SetBool("moving", false);
            walking = false;

        }
        else
        {
            walking = true;
            // The step is per frame and not scaled by Time.deltaTime: with walkSpeed 3, each axis
            // moves 3/50 = 0.06 units per Update, and diagonal input moves on both axes at once.
            rb.MovePosition
				(new Vector2(horizontal * walkSpeed, vertical * walkSpeed)/50
					+ (Vector2)this.transform.position);

			// Set direction and modify animator variables
			if(vertical > 0)
			{
				dir = direction.UP;
				anim.SetFloat("x", 0);
				anim.SetFloat("y", 1);
			}
			else if(vertical < 0)
			{
				dir = direction.DOWN;
				anim.SetFloat("x", 0);
				anim.SetFloat("y", -1);
			}
            // Horizontal input is checked after vertical, so on a diagonal the left or right
            // facing wins; the extra dir check only skips setting RIGHT again when the player
            // already faces it.
            if (horizontal > 0 && dir != direction.RIGHT)
			{
				dir = direction.RIGHT;
				anim.SetFloat("x", 1);
				anim.SetFloat("y", 0);
			}
			else if(horizontal < 0)
			{
				dir = direction.LEFT;
				anim.SetFloat("x", -1);
				anim.SetFloat("y", 0);
			}

			// The int cast follows the enum order LEFT=0, RIGHT=1, UP=2, DOWN=3.
			anim.SetInteger("dir", (int)dir);
            anim.SetBool("moving", true);
        }
	}

    public void Freeze()
    {
        movementActive = false;
        walking = false;
        anim.SetBool("moving", false);
    }

    public void Unfreeze()
    {
        movementActive = true;
    }

	void OnDisable()
	{
		// needed if player is paused in middle of animation
		anim.SetBool("moving", false);
	}
}
