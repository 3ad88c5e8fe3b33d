/*
 * Gives the medium fish a 0.5-second bite window and a fixed slanted course: StartWandering tilts
 * it once, then the coroutine repeats the same push every 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class MediumFishBehavior : FishBehavior
{
    protected override void Awake()
    {
        biteTime = 0.5f;
        base.Awake();
    }

    public override void StartWandering()
    {
        float spawnAngle;

        // The tilt is 15 to 44 degrees either way from level, never near flat. A draw of 30 turns
        // a left-side fish to 30 degrees and a right-side one to 210.
        if(Random.value < 0.5f)
        {
            spawnAngle = Random.Range(-45, -15);
        }
        else
        {
            spawnAngle = Random.Range(15, 45);
        }

        if (direction == FishSpawner.SpawnDirection.Left)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, spawnAngle));
        } else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, spawnAngle + 180));
        }

        base.StartWandering();
    }

    protected override IEnumerator Wandering(float delay)
    {
        yield return new WaitForSeconds(delay);
        while (true)
        {
            PlaySwimSound();
            moveDirection = -transform.right * speed;
            rb.AddForce(moveDirection);
            rb.drag = 1f;

            yield return new WaitForSeconds(1.5f);
        }
    }
}
