/*
 * Makes the canvas FadePanel image fully transparent immediately and completes within OnStart
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventClearFade : EventBase {
    public override void OnStart(){
        Canvas canvas = FindObjectOfType<Canvas>();
        Transform fadePanel = canvas.transform.Find("FadePanel");
        var image = fadePanel.GetComponentInChildren<Image>();
        image.color = Color.clear;
        OnCompleted();
    }
}
