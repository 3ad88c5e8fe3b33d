using UnityEngine;

public class SceneTransition : MonoBehaviour
{
    /// <summary>
    /// The music clip to play after transitioning.
    /// </summary>
    public AudioClip theme;

    private AudioManager am;

    // Start is called before the first frame update
    void Start()
    {
        am = FindObjectOfType<AudioManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // This fires for any collider entering the trigger, not just the player.
        am.ToggleMusic(theme);
    }
}
