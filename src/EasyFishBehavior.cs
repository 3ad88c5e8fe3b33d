using System.Collections;
using System.Collections.Generic;
using UnityEngine;

    // class for the fish behaviour
public class EasyFishBehavior : FishBehavior
{
    protected override void Awake()
    {
        // Set before base.Awake so the base setup sees this fish's bite time.
        base.biteTime = 0.75f;
        base.Awake();
    }

    // THIS ASSUMES THE FISH IS LOOKING RIGHT
    protected override IEnumerator Wandering(float delay)
    {
        // Wait for start delay before beginning execution
        yield return new WaitForSeconds(delay);

        while (true)
        { //  Wander continuously

            //  Play a swim sound
            PlaySwimSound();

            //  Set the move direction (forward?) and force
            moveDirection = -transform.right * speed;
            rb.AddForce(moveDirection);
            // Drag 1 lets each push fade before the next one 1.5 seconds later.
            rb.drag = 1.0f;

            yield return new WaitForSeconds(1.5f);  //  for this long
        }
    }
}
