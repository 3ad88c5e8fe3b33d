/*
 * Runs a typewriter-style dialogue box fed by a queue of lines. Callers queue lines with AddLine
 * and then call Play, which shows the panel, disables player movement and interaction, and starts
 * the first line. Update reveals one character at a time after a random delay set by the line's
 * speed, and starts the line's voice clip through AudioLibrary whenever none is playing. Space
 * completes the current line at once. Once a line is finished, Space advances to the next queued
 * line, or hides the box and re-enables the player when the queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogue : MonoBehaviour
{
    public bool Showing { get; private set; }

    private struct DialogueLine
    {
        public string name;
        public Sprite portrait;
        public EDialogueSpeed speed;
        public string dialogue;
        public AudioName voice;

        public DialogueLine(string name, Sprite portrait, EDialogueSpeed speed, string dialogue, AudioName voice)
        {
            this.name = name;
            this.portrait = portrait;
            this.speed = speed;
            this.dialogue = dialogue;
            this.voice = voice;
        }
    }

    private readonly List<DialogueLine> lines = new List<DialogueLine>();

    private GameObject dialoguePanel;
    private Image image;
    private Text nameText;
    private Text dialogueText;
    private PlayerMovement playerMovement;
    private InteractionScript interactionScript;

    /// <summary>
    /// These ranges are the per-character delay in seconds; at Fast, a 40-character line takes
    /// roughly 0.8 to 3.2 seconds.
    /// </summary>
    private const float SLOW_MIN = 0.1f;
    private const float SLOW_MAX = 0.3f;
    private const float MED_MIN = 0.1f;
    private const float MED_MAX = 0.15f;
    private const float FAST_MIN = 0.02f;
    private const float FAST_MAX = 0.08f;

    string line;
    int index;
    bool finished;
    /// <summary>
    /// Skips the input check on the first Update after Play, so a key press from the frame that
    /// started the dialogue does not at once skip the first line.
    /// </summary>
    bool sameFrame;

    AudioName voice;

    EDialogueSpeed speed;
    float timer;
    float wait;

    private void Awake()
    {
        dialoguePanel = transform.Find("Panel").gameObject;
        image = transform.Find("Panel/Panel/Portrait").GetComponent<Image>();
        nameText = transform.Find("Panel/Panel/Name").GetComponent<Text>();
        dialogueText = transform.Find("Panel/Dialogue").GetComponent<Text>();
        playerMovement = FindObjectOfType<PlayerMovement>();
        interactionScript = FindObjectOfType<InteractionScript>();
    }

    public void AddLine(string name, Sprite portrait, EDialogueSpeed speed, string dialogue, AudioName voice)
    {
        lines.Add(new DialogueLine(name, portrait, speed, dialogue, voice));
    }

    public void Play()
    {
        Showing = true;
        dialoguePanel.SetActive(true);
        playerMovement.enabled = false;
        interactionScript.enabled = false;

        dialogueText.text = "";
        sameFrame = true;
        finished = false;

        // Play requires at least one queued line; lines[0] on an empty list throws
        // ArgumentOutOfRangeException.
        DialogueLine line = lines[0];
        lines.RemoveAt(0);

        nameText.text = line.name;
        image.sprite = line.portrait;
        speed = line.speed;
        this.line = line.dialogue;
        voice = line.voice;

        index = 0;
        RandomizeWait();
    }

    public void Hide()
    {
        Showing = false;
        dialoguePanel.SetActive(false);
        playerMovement.enabled = true;
        interactionScript.enabled = true;
    }

    private void Update()
    {
        if (!Showing) return;

        if (sameFrame)
        {
            sameFrame = false;
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            if (finished)
            {
                if (lines.Count > 0)
                {
                    DialogueLine line = lines[0];
                    lines.RemoveAt(0);

                    nameText.text = line.name;
                    dialogueText.text = "";
                    image.sprite = line.portrait;
                    speed = line.speed;
                    this.line = line.dialogue;
                    voice = line.voice;

                    index = 0;
                    finished = false;
                    RandomizeWait();
                }
                else
                {
                    AudioLibrary.Stop();
                    Hide();
                }
            }
            else
            {
                // Skipping shows the full text and stops the voice; the next Space press then
                // advances.
                dialogueText.text = line;
                AudioLibrary.Stop();
                finished = true;
            }
        }

        // timer is not reset when a new line starts, so time left over from the previous line
        // counts toward the first character.
        if (finished == false)
        {
            timer += Time.deltaTime;
            if (timer >= wait)
            {
                // One character is revealed per elapsed wait however far timer overshot; with a
                // wait of 0.05 and 0.1 elapsed, still only one appears.
                dialogueText.text += line[index].ToString();
                index++;

                if (!AudioLibrary.Playing())
                {
                    AudioLibrary.Play(voice);
                }

                if (index >= line.Length)
                {
                    finished = true;
                    AudioLibrary.Stop();
                    return;
                }

                timer = 0;
                RandomizeWait();
            }
        }
    }

    private void RandomizeWait()
    {
        switch (speed)
        {
            // A speed not listed here keeps the previous wait value.
            default:
                break;
            case EDialogueSpeed.Slow:
                wait = Random.Range(SLOW_MIN, SLOW_MAX);
                break;
            case EDialogueSpeed.Medium:
                wait = Random.Range(MED_MIN, MED_MAX);
                break;
            case EDialogueSpeed.Fast:
                wait = Random.Range(FAST_MIN, FAST_MAX);
                break;
        }
    }
}
