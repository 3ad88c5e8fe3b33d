/*
 * Drives the lure in the fishing scene. Downward input pushes it and plays the reel sound, and
 * touching the bottom bound ends the minigame by restoring the player and unloading this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lure : MonoBehaviour
{
    public float velocity = 100;
    private Rigidbody2D rb;
    private AudioSource audioSource;

    void Start() {
        rb = GetComponent<Rigidbody2D>();
        audioSource = AudioLibrary.CreateNewAudioPlayer(AudioName.FishReelIn);
    }

    // Update is called once per frame
    void Update() {
        float v = Input.GetAxis("Vertical");
        if (v < 0) //Player can't pull up the bobber!
        {
            if (audioSource != null && !audioSource.isPlaying) {
                audioSource.Play();
            }
            Vector2 moveDir = new Vector2(0, v);
            // Force scales with frame time: at full input, velocity 100 and a 0.02-second frame,
            // the push is -2 on y.
            rb.AddForce(moveDir * velocity * Time.deltaTime);
        }
        else
        {
            if (audioSource != null && audioSource.isPlaying) {
                audioSource.Pause();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.name == "Bottom Bound")
        {
            audioSource.Stop();
            MinigameRegion.EnablePlayerMovement();
            Destroy(audioSource);
            SceneManager.UnloadSceneAsync(gameObject.scene);
        }
    }
}
