/*
 * Moves the minigame camera to the player's position as soon as it wakes.
 */
using UnityEngine;

public class MinigameCamera : MonoBehaviour
{
    private void Awake()
    {
        transform.position = MinigameRegion.player.transform.position;
    }
}
