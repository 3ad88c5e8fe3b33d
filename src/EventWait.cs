/// <summary>
/// Completes on the first frame where accumulated frame time exceeds waitTime.
/// </summary>
public class EventWait : EventBase
{
    public float waitTime = 1.0f;
    private float timer;
    
    public override void OnUpdate(){
        if (IsCompleted) { return; }
        timer += UnityEngine.Time.deltaTime;
        if(timer > waitTime){
            OnCompleted();
        }
    }
}
