/*
 * Moves a sprite around a closed loop of 2D points once SetWaypoints has supplied them: each frame
 * while patrolling, Update steps it toward the current point and flips the sprite to face its
 * direction, and on arrival the index advances and wraps to the first point.
 */
using UnityEngine;

public class AnimalBehavior : MonoBehaviour
{
    #region Fields

    [SerializeField] private float speed;
    public bool isPatrolling;
    private Vector2[] waypoints;
    private int waypointIndex;
    private Vector2 currentWaypoint;
    private SpriteRenderer sr;
    #endregion

    #region Unity Functions

    // Start is called before the first frame update
    void Start()
    {
        waypointIndex = 0;
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isPatrolling)
            MoveAnimal();
    }
    #endregion

    #region Class Functions
    public void SetWaypoints(Vector2[] _waypoints)
    {
        waypoints = _waypoints;
        isPatrolling = true;
        // Reads the point at the current index, which is 0 unless a previous loop advanced it; an
        // empty array throws here.
        currentWaypoint = waypoints[waypointIndex];
    }


    /// <summary>
    /// Moves a bug
    /// </summary>
    private void MoveAnimal()
    {

        if (Vector2.Distance(transform.position, currentWaypoint) > 0.5)
        {
            Vector2 dir = (currentWaypoint - (Vector2)transform.position).normalized;
            transform.Translate(speed * dir * Time.deltaTime);
            if(dir.x > 0)
            {
                sr.flipX = true;
            }
            else
            {
                sr.flipX = false;
            }
        }
        else
        {
            // Wraps past the last point: with 4 points, index 3 becomes 0.
            waypointIndex = (waypointIndex + 1) % waypoints.Length;
            currentWaypoint = waypoints[waypointIndex];
        }
    }
    #endregion
}
