/*
 * Gives the hard fish a 0.25-second bite window and an erratic swim: after the start delay it
 * pushes along a newly drawn heading every 0.5 to 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class HardFishBehavior : FishBehavior
{
    protected override void Awake()
    {
        biteTime = 0.25f;
        base.Awake();
    }

    protected override IEnumerator Wandering(float delay)
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            PlaySwimSound();

            if (direction == FishSpawner.SpawnDirection.Left)
            {
                // Integer Random.Range excludes the top, so the heading is -45 to 44 degrees, or
                // 135 to 224 for the right side.
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-45, 45)));
            }
            else
            {
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(180 - 45, 180 + 45)));
            }

            moveDirection = -transform.right * speed;
            rb.AddForce(moveDirection);
            rb.drag = 1f;

            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        }
    }
}
