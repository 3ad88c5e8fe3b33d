/*
 * Drives one minigame fish as a small state machine. Update launches the coroutine for the current
 * state when none is running, and the lure's trigger events move the fish from Wandering to
 * Interested or Retreating. Subclasses set biteTime and supply the Wandering coroutine. While
 * Interested, the fish turns toward the lure and waits for random bites. A bite opens a window in
 * which holding Interact adds the fish to the inventory and unloads the scene; otherwise the fish
 * retreats, fades out and frees its spawn slot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class FishBehavior : MonoBehaviour
{
    public float RotateSpeed;
    public int speed;
    public FishSpawner.SpawnDirection direction;
    public GameObject Lure;

    /// <summary>
    /// False means the next Update starts a coroutine for fishState. It is set true when one is
    /// launched and false when the fish becomes Interested.
    /// </summary>
    protected bool coroutineIsRunning;
    protected Rigidbody2D rb;
    protected Vector2 moveDirection;
    protected Vector2 lurePosition;

    protected FishState fishState;
    protected Fish fish;
    protected Coroutine currentMoveState;
    protected CircleCollider2D detectionZone;
    protected int directionMultiplier;
    protected const int InterestedMoveSpeed = 10;
    public float InterestInterval = 3f;


    protected enum FishState
    {
        Wandering,
        Interested,
        Bit,
        Retreating,
    }

    protected abstract IEnumerator Wandering(float delay);
    /// <summary>
    /// Length in seconds of the window in Bit. The subclasses set it in Awake before calling
    /// base.Awake.
    /// </summary>
    public virtual float biteTime {get; protected set;}

    protected virtual void Awake()
    {
        coroutineIsRunning = false;
        rb = GetComponent<Rigidbody2D>();
        fish = (Fish)GetComponent<Resource>().GetIngredient();
        Lure = GameObject.Find("Lure");
        // The first child must carry the detection CircleCollider2D, as FishSpawner builds it.
        detectionZone = transform.GetChild(0).GetComponent<CircleCollider2D>();
        StartCoroutine(TurnOnCollider());
    }

    protected void Update()

    {
        if (!coroutineIsRunning)
        {
            if (fishState == FishState.Wandering)
            {
                detectionZone.radius = fish.Range;
                StartWandering();
            }

            if (fishState == FishState.Interested)
            {
                // Interest widens the zone by a quarter, so with Range 2 the radius grows from 2
                // to 2.5, giving the lure some slack before it leaves.
                detectionZone.radius = fish.Range * 1.25f;
                coroutineIsRunning = true;
                currentMoveState = StartCoroutine(InterestedMovement());
            }
        }

        if (fishState == FishState.Interested)
        {
            lurePosition = Lure.transform.position;
            // Points +right away from the lure, so -right, the axis the fish swims along, faces
            // it.
            transform.right = -(lurePosition - (Vector2)transform.position);
        }
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        var collider = collision.gameObject;

        if (collider.tag == "Lure")
        {
            lurePosition = collider.transform.position;

            // Difficulty doubles as a speed limit here: a lure moving faster than it scares the
            // fish off.
            if (Lure.GetComponent<Rigidbody2D>().velocity.magnitude > fish.Difficulty)
            {
                StartRetreat();
            }

            // Only takes interest once the wandering coroutine has started; a retreating fish is
            // no longer Wandering, so it stays scared off.
            if (fishState == FishState.Wandering && coroutineIsRunning)
            {
                lurePosition = collider.transform.position;
                fishState = FishState.Interested;
                coroutineIsRunning = false;

                StopCoroutine(currentMoveState);
                rb.velocity = Vector2.zero;
            }
        }
    }

    protected void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Lure" && Lure.GetComponent<Rigidbody2D>().velocity.magnitude > fish.Difficulty)
        {
            StartRetreat();
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Lure")
        {
            // Losing the lure from any trigger ends interest and sends the fish away.
            StartRetreat();
        }
    }

    protected void PlaySwimSound()
    {
        // Integer Random.Range excludes 3, so each of the three splashes has a one-in-three
        // chance.
        int randNum = Random.Range(0, 3);

        if (randNum == 0)
        {
            AudioLibrary.Play(AudioName.FishSplash1);
        }

        if (randNum == 1)
        {
            AudioLibrary.Play(AudioName.FishSplash2);
        }

        if (randNum == 2)
        {
            AudioLibrary.Play(AudioName.FishSplash3);
        }
    }

    /// <summary>
    ///     Applies proper physics to fish for them to start wandering throughout the map
    /// </summary>
    public virtual void StartWandering()
    {
        if(direction == FishSpawner.SpawnDirection.Right)
        {
            directionMultiplier = -1;
        }
        else
        {
            directionMultiplier = 1;
        }
        moveDirection = new Vector2(directionMultiplier, 0);
        fishState = FishState.Wandering;
        coroutineIsRunning = true;

        currentMoveState = StartCoroutine(Wandering(0.2f));
    }

    /// <summary>
    ///     Starts the retreat corountine, once per fish
    /// </summary>
    public void StartRetreat()
    {
        if (fishState == FishState.Retreating)
        {
            return;
        }

        // Removes the trigger box that TurnOnCollider adds.
        Destroy(GetComponent<BoxCollider2D>());

        if (currentMoveState != null)
        {
            StopCoroutine(currentMoveState);
        }
        lurePosition = Lure.transform.position;
        // Facing +right toward the lure makes Retreat's push along -right carry the fish away from
        // it.
        transform.right = lurePosition - (Vector2)transform.position;
        fishState = FishState.Retreating;
        coroutineIsRunning = true;

        StartCoroutine(Retreat());
    }

    protected IEnumerator TurnOnCollider()
    {
        yield return new WaitForSeconds(3f);
        BoxCollider2D myCollider = gameObject.AddComponent<BoxCollider2D>();
        myCollider.isTrigger = true;
        // Keeps the default width but cuts the height to a third.
        myCollider.size = new Vector2(myCollider.size.x, myCollider.size.y / 3);
    }


    protected IEnumerator Retreat()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        // Each step lowers alpha by 0.1 every 0.3 seconds. A fully opaque fish fades in about ten
        // steps, roughly three seconds, before it is destroyed and its count released.
        Color color = new Color(0, 0, 0, -0.1f);

        while (sr.color.a > 0)
        {
            moveDirection = -transform.right * speed;
            rb.AddForce(moveDirection);
            rb.drag = 1f;
            sr.color += color;
            yield return new WaitForSeconds(0.3f);
        }

        FishSpawner.FishCount--;
        Destroy(gameObject);
    }

    protected IEnumerator InterestedMovement()
    {
        bool caught = false;
        // Random.Range on ints gives -10 to 9, a small up or down nudge.
        rb.AddForce(transform.up * Random.Range(-InterestedMoveSpeed, InterestedMoveSpeed));
        yield return new WaitForSeconds(InterestInterval);
        while(!caught)
        {
            rb.AddForce(transform.up * Random.Range(-InterestedMoveSpeed, InterestedMoveSpeed));
            yield return new WaitForSeconds(InterestInterval);
            // The first check comes only after a further interval, so the earliest bite is after
            // two intervals, six seconds by default. Each check succeeds with probability
            // Difficulty when that lies between 0 and 1.
            if (Random.value < fish.Difficulty)
            {
                Lure.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0.8f, 0.7f);
                AudioLibrary.Play(AudioName.FishOnLine);
                StartCoroutine(Bit());
                caught = true;
            }
        }
    }

    protected IEnumerator Bit()
    {
        float startTime = Time.time;
        float elapsedTime = 0f;

        // Polls roughly every hundredth of a second until the window passes or Interact is held.
        while (elapsedTime < biteTime && !Input.GetButton("Interact"))
        {
            elapsedTime = Time.time - startTime;
            yield return new WaitForSeconds(0.01f);
        }


        // Read again after the loop, since the loop also ends when time runs out.
        if (Input.GetButton("Interact"))
        {
            MinigameRegion.AddIngredient(GetComponent<Resource>().ID);
            // The success sound waits on the player, since unloading the whole minigame scene
            // ends this object's coroutines.
            MinigameRegion.player.GetComponent<InteractionScript>().StartCoroutine(WaitAndPlaySuccess());
            SceneManager.UnloadSceneAsync(gameObject.scene);
        }
        else
        {
            AudioLibrary.Play(AudioName.FishFail);
            Lure.GetComponent<SpriteRenderer>().color = Color.white;
            StartRetreat();
        }
    }

    private IEnumerator WaitAndPlaySuccess()
    {
        yield return new WaitForSeconds(2f);
        AudioLibrary.Play(AudioName.FishCaught);
    }
}
