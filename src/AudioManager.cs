using System.Collections;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// stepSurface stores the string name of the sound surface of the tile you are currently standing on.
    /// Because 4 tilemap layers are combined into 1 for collider purposes, we can't directly read the tile name
    /// to determine the correct sound. Instead, colliding tilemaps notify this script to update the surface variable.
    /// </summary>
    public string stepSurface = "";

    /// <summary>
    /// A source for step sound effects.
    /// Populate this with the relevant sound clips from the editor.
    /// </summary>
    public AudioClip[] woodStep;

    /// <summary>
    /// A source for step sound effects.
    /// Populate this with the relevant sound clips from the editor.
    /// </summary>
    public AudioClip[] grassStep;

    /// <summary>
    /// A source for step sound effects.
    /// Populate this with the relevant sound clips from the editor.
    /// </summary>
    public AudioClip[] snowStep;

    /// <summary>
    /// A source for step sound effects.
    /// Populate this with the relevant sound clips from the editor.
    /// </summary>
    public AudioClip[] dirtStep;

    /// <summary>
    /// A source for step sound effects.
    /// Populate this with the relevant sound clips from the editor.
    /// </summary>
    public AudioClip[] sandStep;

    /// <summary>
    /// Used for music.
    /// </summary>
    private AudioSource backgroundSource;

    /// <summary>
    /// Used for footsteps.
    /// </summary>
    private AudioSource stepSound;

    /// <summary>
    /// Used for in-game sound effects.
    /// </summary>
    private AudioSource effectSource;

    private AudioClip nextClip;

    public PlayerMovement playerMove;

    /// <summary>
    /// Checker for if the footstep routine is running.
    /// </summary>
    public bool routineRunning;

    /// <summary>
    /// Checks if the player is actually moving and playing footstep sounds.
    /// </summary>
    public bool stepping;

    /// <summary>
    /// Fades the music to and from the current clip and the target clip.
    /// </summary>
    /// <returns></returns>
    private IEnumerator Fade()
    {
        // The fade works in volume units per second, so each leg lasts about a second at full
        // volume: fade out, a 0.5 s gap, swap clip, fade in.
        while (backgroundSource.volume > 0)
        {
            backgroundSource.volume -= Time.deltaTime;
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        backgroundSource.clip = nextClip;
        backgroundSource.Play();

        // The volume can overshoot slightly past 0 or 1; AudioSource clamps volume to that range.
        while (backgroundSource.volume < 1)
        {
            backgroundSource.volume += Time.deltaTime;
            yield return null;
        }
    }

    // Start is called before the first frame update.
    void Start()
    {
        AudioSource[] sources = GetComponents<AudioSource>();
        // The order of the AudioSource components matters. The first is music, the second
        // footsteps, the third effects. Fewer than three throws.
        backgroundSource = sources[0];
        stepSound = sources[1];
        effectSource = sources[2];
        // This needs a GameObject named "Player" with a PlayerMovement component.
        playerMove = GameObject.Find("Player").GetComponent<PlayerMovement>();
        }

    // Update is called once per frame.
    void Update()
    {
        // A footstep chain starts on the rising edge of walking. StepRoutine then keeps it going
        // while stepping stays true.
        if(playerMove.walking) {
            if(!stepping) {
                routineRunning = true;
                stepping = true;
                PlayStepSound();
            }
        } else {
            if (stepping)
            {
                stepSound.Stop();
                stepping = false;
                // This stops the string-started coroutine by name, which only works because
                // PlayStepSound starts it with the same string.
                StopCoroutine("StepRoutine");
                routineRunning = false;
            }
        }
    }

    /// <summary>
    /// Toggles music to the given AudioClip.
    /// </summary>
    /// <param name="theme"></param>
    public void ToggleMusic(AudioClip theme)
    {
        // This stops every coroutine on this component, including the footstep chain, so a running
        // fade is cut off before the new one begins. Update starts the steps again while walking.
        StopAllCoroutines();
        stepping = false;
        // Asking for the clip already playing does nothing, but the coroutines have still been
        // stopped above.
        if (backgroundSource.clip != theme)
        {
            nextClip = theme;
            StartCoroutine(Fade());
        }
    }

    #region Sound Playing and Stepping

    /// <summary>
    /// Updates stepSurface to the given surface name, which selects the footstep sounds to play.
    /// </summary>
    /// <param name="surface"></param>
    public void ChangeStepSurface(string surface)
    {
        stepSurface = surface;
    }

    /// <summary>
    /// Called when a footstep needs to be played.
    /// </summary>
    public void PlayStepSound()
    {
        // Stepping on a surface also marks that region as seen on the map and updates the
        // bug-spawning region flag.
        switch (stepSurface)
        {
            case "wood":
                PlayRandomStep(woodStep);
                break;
            case "grass":
                PlayRandomStep(grassStep);
                UIJournalMap.seenPlains = true;
                BugSpawning.inPlains = true;
                break;
            case "snow":
                PlayRandomStep(snowStep);
                UIJournalMap.seenIce = true;
                break;
            case "dirt":
                PlayRandomStep(dirtStep);
                UIJournalMap.seenForest = true;
                break;
            case "sand":
                PlayRandomStep(sandStep);
                UIJournalMap.seenDesert = true;
                BugSpawning.inPlains = false;
                break;
            // An empty surface plays nothing and starts no coroutine; Update tries again next frame.
            case "":
                stepping = false;
                return;
            default:
                Debug.Log("could not parse sound surface (surface \"" + stepSurface + "\")");
                return;
        }

        // This restarts the same clip PlayRandomStep just started.
        stepSound.Play();

        StartCoroutine("StepRoutine");
    }

    ///<summary>
    ///Creates a random variation of a given footstep
    ///</summary>
    public void PlayRandomStep(AudioClip[] source)
    {
        // The int overload of Random.Range excludes Length. An empty clip array throws.
        stepSound.clip = source[Random.Range(0, source.Length)];
        stepSound.Play();
    }

    /// <summary>
    /// "sound" here, refers to the UI and attack sound effects.
    /// it needs to be refactored probably, and the music could probably make use of this.
    /// </summary>
    /// <param name="clip"></param>
    public void PlaySound(AudioClip clip)
    {
        effectSource.clip = clip;
        effectSource.Play();
    }

    public bool IsPlayingEffect()
    {
        return effectSource.isPlaying;
    }

    /// <summary>
    /// A coroutine that triggers the next footstep.
    /// </summary>
    /// <returns></returns>
    IEnumerator StepRoutine()
    {
        // Steps are spaced two clip lengths apart; for a 0.3 s clip, the next step comes 0.6 s
        // later.
        yield return new WaitForSeconds(stepSound.clip.length * 2);
        if (stepping)
        {
            PlayStepSound();
        } else
        {
            routineRunning = false;
        }
    }
    #endregion
}
