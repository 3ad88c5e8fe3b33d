using System.Collections.Generic;
using UnityEngine;

public class Cutscene : MonoBehaviour
{
    List<EventBase> events;
    InteractionScript interactionScript;
    PlayerMovement playerMovement;

    public delegate void endCutscene();
    public event endCutscene finishCutscene;

    /// <summary>
    /// Called when an object is created.
    /// Adds the scene's events to a list.
    /// </summary>
    void Awake()
    {
        events = new List<EventBase>(GetComponents<EventBase>());
        // The cutscene stays disabled until Play, so Update does not start stages early.
        enabled = false;
    }

    public void Play()
    {
        enabled = true;
        // NextStage runs before the lookups below. If there are no events, OnCutsceneCompleted
        // runs while interactionScript and playerMovement are still null.
        NextStage();
        interactionScript = FindObjectOfType<InteractionScript>();
        interactionScript.enabled = false;
        playerMovement = FindObjectOfType<PlayerMovement>();
        playerMovement.Freeze();
    }

    /// <summary>
    /// Updates the list of current events and calls their OnUpdate method.
    /// </summary>
    void Update()
    {
        //updating current events
        foreach (EventBase current in eventsCurrently)
            current.OnUpdate();

        CheckComplete();
    }

    List<EventBase> eventsCurrently = new List<EventBase>();

    /// <summary>
    /// Checks if all the current events are completed.  If they are, removes them from the list and goes to the next set of events
    /// </summary>
    void CheckComplete()
    {
        // An empty current set counts as completed, which moves on to the next stage.
        bool allCompleted = true;
        foreach (EventBase current in eventsCurrently)
            if (!current.IsCompleted)
            {
                allCompleted = false; break;
            }

        if (allCompleted)
        {
            eventsCurrently.Clear();
            NextStage();
        }
    }


    /// <summary>
    /// Updates the events in the list.
    /// </summary>
    void NextStage()
    {
        if (events.Count <= 0)
        {
            OnCutsceneCompleted();
            return;
        }

        /// add events to scene until it hits ASYNC or end
        for (int i = 0; i < events.Count; i++)
        {
            EventBase current = events[i];
            events.RemoveAt(i);
            i--;
            
            eventsCurrently.Add(current);
            current.OnStart();

            if (!current.isAsync)
                break;
        }
    }

    public virtual void OnCutsceneCompleted()
    {
        // Listeners such as DayController.IncrementTime run before the player is unfrozen and the
        // object is destroyed.
        finishCutscene?.Invoke();
        interactionScript.enabled = true;
        playerMovement.Unfreeze();
        Destroy(gameObject);
    }

}
