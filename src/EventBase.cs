/*
 * Base for cutscene steps: subclasses work in OnStart and OnUpdate, and call OnCompleted to set
 * IsCompleted.
 */
using UnityEngine;

public abstract class EventBase : MonoBehaviour
{
    public bool isAsync = false;
    public bool IsCompleted { get; protected set; }

    public virtual void OnStart(){
    }
    public virtual void OnUpdate(){
    }
    public virtual void OnCompleted(){
        IsCompleted = true;
    }
}
