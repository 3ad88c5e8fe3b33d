/*
 * Drives the hand in a bug-catching minigame: the Horizontal and Vertical axes move it over the
 * spawn area, and holding Space with U, I, O and P sets how many fingers grab a bug under it.
 * OnTriggerStay2D compares that finger count with the bug's size group and sets one outcome (keep,
 * squish or escape) plus handDown. Update then runs moveHandDown, the takeBug step and moveHandUp
 * in turn over many frames. During a grab, static flags on BugSpawning and BugMovement pause
 * spawning and freeze bugs. A kept bug is added through MinigameRegion before the scene unloads.
 */
using UnityEngine;

public class BugHandControl : MonoBehaviour

{
    private Rigidbody2D rb;
    public GameObject shadow, hand, thumb_out, thumb_in, pointer, middle, ring, pinky;
    public GameObject thumb_out_s, thumb_in_s, pointer_s, middle_s, ring_s, pinky_s;
    /// <summary>
    /// Scale multiplier for each frame the hand descends; after 30 such frames the hand is about
    /// 0.79 of its start size (0.992^30).
    /// </summary>
    private float shrink = .992f;
    public float grabSpeed = 7f;
    public float handSpeed = 4f;
    /// <summary>
    /// Phase flags: handDown while lowering, takeBug between the grab and the lift, and handUp
    /// while raising. catchingBug stays true from the grab until Update is idle again, and it
    /// blocks new grabs.
    /// </summary>
    public bool handDown, handUp, takeBug, catchingBug;
    private float handStartPosition, grow ,horizontal, vertical, step;
    private Vector3 handStartSize, ShadowSize;
    private string caughtBugName,caughtBugTag;
    /// <summary>
    /// Bug_2..Bug_5 hold the key combo from the last Update. B3..B5 are copies taken at grab time,
    /// which moveHandDown clears after hiding fingers. B2_name..B5_name mark the touched bug's size
    /// group.
    /// </summary>
    private bool Bug_2,Bug_3,Bug_4,Bug_5,Wrong_bug,B3,B4,B5,B2_name,B3_name,B4_name,B5_name,squishBug,escapeBug;
    private bool keepBug;
    private bool runBug;
    public GameObject bug;
    private AudioSource source;
    private AudioClip bugSoundRun, bugSoundSquish;
    /// <summary>
    /// Time.time at which an escaping bug stops running; set 3 s after the grab.
    /// </summary>
    private float endTime;
    
    // Start is called before the first frame update
    void Start()

    {   

        rb = GetComponent<Rigidbody2D>();
        source = GetComponent<AudioSource>();

        bugSoundRun = Resources.Load<AudioClip>("Sounds/bug running");
        bugSoundSquish = Resources.Load<AudioClip>("Sounds/squish bug");

        shadow = GameObject.FindGameObjectWithTag("ShadowHand");
        hand = GameObject.FindGameObjectWithTag("Hand");
        handStartPosition = hand.transform.position.z;
        handStartSize = hand.transform.localScale;
        ShadowSize = shadow.transform.localScale;

        
        // get child objects
        thumb_out = hand.transform.Find("thumb(out)").gameObject;
        thumb_in = hand.transform.Find("thumb(in)").gameObject;
        pointer = hand.transform.Find("pointer").gameObject;
        middle = hand.transform.Find("middle").gameObject;
        ring = hand.transform.Find("ring").gameObject;
        pinky = hand.transform.Find("pinky").gameObject;


        // get shadow child objects
        thumb_out_s = shadow.transform.Find("thumbs(out)").gameObject;
        thumb_in_s = shadow.transform.Find("thumbs(in)").gameObject;
        pointer_s = shadow.transform.Find("pointers").gameObject;
        middle_s = shadow.transform.Find("middles").gameObject;
        ring_s = shadow.transform.Find("rings").gameObject;
        pinky_s = shadow.transform.Find("pinkys").gameObject;

        // With shrink at 0.992 this gives 1.008, so each rising frame nearly undoes one falling
        // frame (0.992 × 1.008 = 0.999936).
        grow = 2 - shrink;

        // Layer 11 is also given to each bug by BugSpawning.SpawnBug.
        hand.layer = 11;
        shadow.layer = 11;
    }

    // Update is called once per frame
    void Update()
    {
        //time for frame to screen to cover hand animation distance
        step = grabSpeed * Time.deltaTime;
        //making tge sprite moving with our arrows
        horizontal = Input.GetAxisRaw("Horizontal");
        vertical = Input.GetAxisRaw("Vertical");
        // If any phase flag is set, a grab is in progress: bugs stop and no new bugs spawn until
        // all three flags are false again.
        if (handDown || handUp || takeBug)
        {
            BugMovement.bugCaught = true;
            BugSpawning.pauseSpawning = true;
            //takes the bug into your hands
            if (takeBug)
            {
                // Escape: the bug runs along its own y axis at 5 units a second while takeBug
                // stays set, so the hand waits. Once endTime passes, the else branch removes the
                // bug on a later frame.
                if (escapeBug) //animation for bug running away
                {
                    // Started only when not already playing, not every frame, so it plays through.
                    if (source.clip != bugSoundRun || !source.isPlaying)
                    {
                        source.clip = bugSoundRun;
                        source.Play();
                    }
                    bug.transform.Translate(0, Time.deltaTime * 5, 0);
                    if (Time.time > endTime)
                    {
                        escapeBug = false;
                    }

                }
                else
                {
                    // Reached on the next frame for keep and squish, and after endTime for escape.
                    // The bug is removed and the live count is lowered so BugSpawning can refill.
                    Destroy(bug.gameObject);
                    BugSpawning.bugNumber--;
                    handUp = true;
                    takeBug = false;
                }
            }

            if (handDown)
            {
                moveHandDown();
            }

            if (handUp)
            {
                moveHandUp();
            }
        }
        else
        {
            BugSpawning.pauseSpawning = false;
            BugMovement.bugCaught = false;
            catchingBug = false;
            //movement from arrows
            rb.MovePosition((new Vector2(horizontal * handSpeed, vertical * handSpeed) / 50) + (Vector2)transform.position);
            // Keeps the hand's centre within one unit outside the spawn sprite's bounds on each
            // axis.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, BugSpawning.sr.bounds.min.x - 1, BugSpawning.sr.bounds.max.x + 1), 
                                             Mathf.Clamp(transform.position.y, BugSpawning.sr.bounds.min.y - 1, BugSpawning.sr.bounds.max.y + 1), transform.position.z);
        }

        Bug_2 = Input.GetKey(KeyCode.Space) && Input.GetKey(KeyCode.U);
        Bug_3 = Input.GetKey(KeyCode.Space) && Input.GetKey(KeyCode.U) && Input.GetKey(KeyCode.I);
        Bug_4 = Input.GetKey(KeyCode.Space) && Input.GetKey(KeyCode.U) && Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.O);
        Bug_5 = Input.GetKey(KeyCode.Space) && Input.GetKey(KeyCode.U) && Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.O) && Input.GetKey(KeyCode.P);
        Wrong_bug = Input.GetKey(KeyCode.Space) && 
            (Input.GetKey(KeyCode.U) || Input.GetKey(KeyCode.I) || Input.GetKey(KeyCode.O) || Input.GetKey(KeyCode.P));
    }

    /// <summary>
    /// Runs each physics step while a collider overlaps the hand. It acts only before a grab
    /// starts, and it uses the combo from the most recent Update.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (!catchingBug)
        {
            // Outcome flags are cleared on every idle overlap, so only the branch taken below sets
            // one.
            keepBug = false;
            squishBug = false;
            escapeBug = false;
            B3 = Bug_3;
            B4 = Bug_4;
            B5 = Bug_5;

            // Size groups by object name: group 2 needs Space+U, group 3 adds I, group 4 adds O
            // and group 5 adds P. A name in none of the groups matches no branch.
            B2_name = other.name == "Butterfly" || other.name == "Frost Bee" || other.name == "Frost Wasp";
            B3_name = other.name == "Small Beetle" || other.name == "Frost Hornet";
            B4_name = other.name == "Medium Beetle" || other.name == "Caterpillar";
            B5_name = other.name == "Walking Stick" || other.name == "Tarantula" || other.name == "Large Beetle";


            // Keeps and catches the correct bug
            if (B2_name && Bug_2 && !Bug_5 && !Bug_4 && !Bug_3)
            {
                GetBug();
                keepBug = true;

            }
            else if (B3_name && Bug_3 && !Bug_5 && !Bug_4)
            {
                GetBug();
                keepBug = true;

            }
            else if (B4_name && Bug_4 && !Bug_5)
            {
                GetBug();
                keepBug = true;
            }
            else if (B5_name && Bug_5)
            {
                GetBug();
                keepBug = true;
            }

            //Squish the bug
            else if (B2_name && (Bug_5 || Bug_4 || Bug_3))
            {
                GetBug();
                squishBug = true;
            }
            else if (B3_name && (Bug_5 || Bug_4))
            {
                GetBug();
                squishBug = true;
            }
            else if (B4_name && Bug_5)
            {
                GetBug();
                squishBug = true;
            }

            //let the bug escape
            else if (B5_name && (Bug_4 || Bug_3 || Bug_2))
            {
                GetBug();
                escapeBug = true;
                endTime = Time.time + 3f;
            }
            else if (B4_name && (Bug_3 || Bug_2))
            {
                GetBug();
                escapeBug = true;
                endTime = Time.time + 3f;
            }
            else if (B3_name && Bug_2)
            {
                GetBug();
                escapeBug = true;
                endTime = Time.time + 3f;
            }

            // Set on every idle overlap, grabbed or not. Once a grab starts, catchingBug skips
            // these lines and the target stays fixed. The collider's object needs a Resource
            // component.
            bug = other.gameObject;
            caughtBugName = Ingredient.GetFileName(other.GetComponent<Resource>().ID);
        }
        // otherwise nothing happens
    }


    /// <summary>
    /// Starts the descent and blocks further grabs until Update next finds all phase flags false.
    /// </summary>
    private void GetBug()
    {
        handDown = true;
        Wrong_bug = false;
        catchingBug = true;
    }

    /// <summary>
    /// Called each frame while handDown is set. It raises the hand's z one step at a time toward
    /// the shadow, then closes the fingers and passes control to the takeBug step.
    /// </summary>
    private void moveHandDown()
    {
        // Animation for the hand moving towards bug
        if (hand.transform.position.z < shadow.transform.position.z - 3)
        {
            hand.transform.position = new Vector3(shadow.transform.position.x,
                                            shadow.transform.position.y,
                                            hand.transform.position.z + step);
            //hand gets a little bit smaller
            hand.transform.localScale = new Vector3(hand.transform.localScale.x * shrink,
                                            hand.transform.localScale.y * shrink,
                                            1);
            shadow.transform.localScale = new Vector3(shadow.transform.localScale.x * shrink,
                                            shadow.transform.localScale.y * shrink,
                                            1);
        }
        //when hand caught the bug, it catches the bug by setting the sprite
        else if (hand.transform.position.z >= -3)
        {
            //hand is catching
            pointer.SetActive(false);
            thumb_out.SetActive(false);
            thumb_in.SetActive(true);
            pointer_s.SetActive(false);
            thumb_out_s.SetActive(false);
            thumb_in_s.SetActive(true);

            if (B3)
            {
                middle.SetActive(false);
                middle_s.SetActive(false);
                B3 = false;
            }
            if (B4)
            {
                ring.SetActive(false);
                ring_s.SetActive(false);
                B4 = false;
            }
            if (B5)
            {
                pinky.SetActive(false);
                pinky_s.SetActive(false);
                B5 = false;
            }

            // squish sound
            if (squishBug)
            {
                // Squish runs for this one frame only, because it clears squishBug.
                Squish();
            }
            takeBug = true;
            handDown = false;
        }
    }

    /// <summary>
    /// Called each frame while handUp is set. It brings the hand back to its start depth, restores
    /// sizes and the open pose, and finishes the minigame if the bug was kept.
    /// </summary>
    private void moveHandUp()
    {
        //animation from moving hand from bug to place
        if (hand.transform.position.z > handStartPosition)
        {
            hand.transform.position = new Vector3(shadow.transform.position.x,
                                            shadow.transform.position.y,
                                            hand.transform.position.z - step);
            hand.transform.localScale = new Vector3(hand.transform.localScale.x * grow,
                                            hand.transform.localScale.y * grow,
                                            1);
            shadow.transform.localScale = new Vector3(shadow.transform.localScale.x * grow,
                                            shadow.transform.localScale.y * grow,
                                            1);
        }
        else if (hand.transform.position.z <= handStartPosition)
        {
            // Resets hand and shadow to their stored scales because repeated multiplying by shrink
            // and grow does not land exactly on them.
            hand.transform.localScale = handStartSize;
            shadow.transform.localScale = ShadowSize;
            hand.transform.position = new Vector3(shadow.transform.position.x,
                                                shadow.transform.position.y,
                                                handStartPosition);

            //change images
            thumb_in.SetActive(false);
            thumb_out.SetActive(true);
            pointer.SetActive(true);
            middle.SetActive(true);
            ring.SetActive(true);
            pinky.SetActive(true);

            thumb_in_s.SetActive(false);
            thumb_out_s.SetActive(true);
            pointer_s.SetActive(true);
            middle_s.SetActive(true);
            ring_s.SetActive(true);
            pinky_s.SetActive(true);


            // Keeping ends the minigame: the ingredient is recorded by its file name, the spawn
            // list is set to null, and this hand's scene is unloaded.
            if (keepBug)
            {
                MinigameRegion.AddIngredient(caughtBugName);
                BugSpawning.ChangeBugs(null);
                UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(gameObject.scene);
                keepBug = false;
            }
            // With handDown and takeBug already false, clearing handUp lets the next Update return
            // to free movement and reset catchingBug.
            handUp = false;
        }
    }

    /// <summary>
    /// One-frame squish effect. The hand shrinks deeper (0.992 × 0.9 ≈ 0.893) while more than 1
    /// unit of z short of the shadow. The squish sound plays. The hand partly regrows (1.008 × 1.1
    /// ≈ 1.109) when it is between 1 and 2.9 units short. Clearing keepBug means the bug is
    /// destroyed without being added.
    /// </summary>
    private void Squish()
    {
        // animation for the squishing of the bug
        if (hand.transform.position.z < shadow.transform.position.z - 1)
        {
            hand.transform.position = new Vector3(shadow.transform.position.x,
                                            shadow.transform.position.y,
                                            hand.transform.position.z + step);
            //hand gets a little bit smaller
            hand.transform.localScale = new Vector3(hand.transform.localScale.x * shrink * .9f,
                                            hand.transform.localScale.y * shrink * .9f,
                                            1);
            shadow.transform.localScale = new Vector3(shadow.transform.localScale.x * shrink * .9f,
                                            shadow.transform.localScale.y * shrink * .9f,
                                            1);
        }

        source.clip = bugSoundSquish;
        source.Play();

        if (hand.transform.position.z < shadow.transform.position.z - 1 && hand.transform.position.z > shadow.transform.position.z - 2.9f)
        {
            hand.transform.position = new Vector3(shadow.transform.position.x,
                                            shadow.transform.position.y,
                                            hand.transform.position.z - step);
            hand.transform.localScale = new Vector3(hand.transform.localScale.x * grow * 1.1f,
                                            hand.transform.localScale.y * grow * 1.1f,
                                            1);
            shadow.transform.localScale = new Vector3(shadow.transform.localScale.x * grow * 1.1f,
                                            shadow.transform.localScale.y * grow * 1.1f,
                                            1);
        }

        squishBug = false;
        escapeBug = false;
        keepBug = false;
    }
}
