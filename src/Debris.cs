/*
 * Pushes a debris object sideways at Speed once StartMoving is called: right for Right, left
 * otherwise. direction must be set first and a Rigidbody2D must be present. Touching the lure
 * re-enables player movement and unloads the debris's scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Debris : MonoBehaviour
{
    public float Speed;

    public FishSpawner.SpawnDirection direction { get; set; }

    public void StartMoving()
    {
        int sign;
        if (direction == FishSpawner.SpawnDirection.Right)
        {
            sign = 1;
        }
        else
        {
            sign = -1;
        }
        GetComponent<Rigidbody2D>().velocity = new Vector2(Speed * sign, 0f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // hitting the lure ends the fishing attempt
        if (collision.gameObject.tag == "Lure")
        {
            MinigameRegion.EnablePlayerMovement();
            SceneManager.UnloadSceneAsync(gameObject.scene);
        }
    }
}
