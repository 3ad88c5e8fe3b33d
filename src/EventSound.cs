/*
 * Plays clip through the scene's AudioManager and completes once it reports no effect playing.
 */
using UnityEngine;

public class EventSound : EventBase {
    public AudioClip clip;
    private AudioManager audioManager;

    public override void OnStart(){
        audioManager = FindObjectOfType<AudioManager>();
        audioManager.PlaySound(clip);
    }

    public override void OnUpdate(){
        if (IsCompleted) { return; }
        if(!audioManager.IsPlayingEffect()){
            OnCompleted();
        }
    }
}
