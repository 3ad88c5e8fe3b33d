/*
 * Moves a spawned bug in random straight runs inside the spawn area, bounces it off padded edges
 * and turns its sprite to face its heading. It destroys the bug when its lifetime runs out. Speed
 * and lifetime come from the same name groups BugHandControl uses. The static bugCaught flag, set
 * by the hand during a grab, stops movement, sound and the lifetime check.
 */
using UnityEngine;


public class BugMovement : MonoBehaviour
{
    Vector2 movementDirection;
    Vector2 maxBounds;
    Vector2 minBounds;
    public float speed;
    private float latestTime;
    private float lifetime, startLife;
    private float angle;
    private float time;
    public static bool bugCaught;
    /// <summary>
    /// Static, so every bug shares it: a change flagged by one bug is picked up by whichever bug's
    /// moveBug runs next, which recomputes its own angle and clears the flag.
    /// </summary>
    public static bool dirChange;
    public static bool bugSound;
    public Vector3 d;


    private Rigidbody2D RB;
    private AudioSource source;
    private AudioClip bugMove;

    // Start is called before the first frame update
    void Start()
    {
        // The bounds are pulled in 0.25 units from the spawn sprite's edges.
        Vector3 padding = new Vector3(0.25f, 0.25f, 0);

        maxBounds = BugSpawning.sr.bounds.max - padding;
        minBounds = BugSpawning.sr.bounds.min + padding;

        latestTime = 0;
        startLife = Time.time;

        RB = gameObject.AddComponent<Rigidbody2D>();
        RB.gravityScale = 0;
        

        source = GetComponent<AudioSource>();
        bugMove = Resources.Load<AudioClip>("Sounds/bug walking");
        source.clip = bugMove;


        // Smaller groups move faster and live shorter: group 2 moves at 4 units/s for 15 s, while
        // group 5 and unknown names move at 1 unit/s for 30 s.
        if (gameObject.name == "Butterfly" || gameObject.name == "Frost Bee" || gameObject.name == "Frost Wasp")
        {
        speed = 4;
        lifetime = 15;
        }
        else if (gameObject.name == "Small Beetle" || gameObject.name == "Frost Hornet")
        {
        speed = 3;
        lifetime = 25f;
        }
        else if (gameObject.name == "Medium Beetle" || gameObject.name == "Caterpillar")
        {
        speed = 2f;
        lifetime = 30;
        }
        else if (gameObject.name == "Walking Stick" || gameObject.name == "Tarantula" || gameObject.name == "Large Beetle")
        {
        speed = 1;
        lifetime = 30;
        }
        else
        {
        speed = 1;
        lifetime = 30;
        }

        time = 0;
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        renderer.sortingLayerName = "Minigame";
        renderer.sortingOrder = 1;
    }
    
    // Update is called once per frame
    void Update()
    {
        if (bugCaught)
        {
            RB.velocity = Vector3.zero;
            bugSound = false;
        }
        else
        {
            moveBug();
            bugSound = true;
        }


        time += Time.deltaTime;

        if (bugSound)
        {
            if (time > 1f)
            {
                source.Play();
                time = 0;
            }

            //make the bug kill itself by restricting it's lifetime
            if (startLife <= (Time.time - lifetime))
            {
                Destroy(gameObject);
                BugSpawning.bugNumber--;
            }
        }
        else
            source.Stop();
    }

    void moveBug()
    {
        if (Time.time >= latestTime)
        {
            movementDirection.x = UnityEngine.Random.Range(-1f,1f);
            movementDirection.y = UnityEngine.Random.Range(-1f,1f);
            dirChange = true;

            // Each random heading lasts 2 to 5 s. Its components range from -1 to 1, so speed also
            // varies with the vector's length.
            latestTime = Time.time + UnityEngine.Random.Range(2f,5f);
        }


        if (transform.position.x >= maxBounds.x || transform.position.x <= minBounds.x)
        {
            dirChange = true;
            latestTime = Time.time;
            // Flipping the component turns the bug back at once, and setting latestTime to now
            // makes the next call pick a fresh random heading.
            movementDirection.x = - movementDirection.x;
        }

        if (transform.position.y >= maxBounds.y || transform.position.y <= minBounds.y)
        {
            latestTime = Time.time;
            dirChange = true;
            movementDirection.y = - movementDirection.y;
        }

        d = movementDirection;

        
        if (dirChange == true)
        {
            // Atan alone gives -90..90°, so quadrant offsets recover the full heading. Subtracting
            // 90 then turns a sprite drawn pointing up (+y) to face it; e.g. d = (-1, 1) gives -45
            // + 180 = 135, then 45°.
            if (d.x > 0 && d.y < 0)
            angle = Mathf.Atan(d.y/d.x) * Mathf.Rad2Deg + 360;
            else if (d.x < 0)
            angle = Mathf.Atan(d.y/d.x) * Mathf.Rad2Deg + 180;
            else{
            angle = Mathf.Atan(d.y/d.x) * Mathf.Rad2Deg;
            }

            angle = angle - 90;
            
            dirChange = false;
        }


        RB.velocity = movementDirection * speed;
        transform.eulerAngles = new Vector3(0,0,angle);
        
        //clamp the bug within sprite bounds
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, minBounds.x, maxBounds.x), Mathf.Clamp(transform.position.y, minBounds.y, maxBounds.y), 0);

    }
}
