/*
 * Fades the canvas FadePanel image in or out over fadeTime. In mode starts opaque, waits
 * delayTime, then lowers alpha to 0. Out mode starts transparent, raises alpha to 1, and then
 * waits delayTime before completing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventFade : EventBase {
    [Tooltip("Whether to fade in or out")]
    public FadeMode fadeMode;
    [Tooltip("The color to fade")]
    public Color color;
    [Tooltip("How long the fade takes")]
    public float fadeTime;
    [Tooltip("Time to wait before fading in/Time to wait after fading out")]
    public float delayTime;

    private Image image;
    private float delayTimer;
    private float timer;

    public override void OnStart(){
        Canvas canvas = FindObjectOfType<Canvas>();
        Transform fadePanel = canvas.transform.Find("FadePanel");
        image = fadePanel.GetComponentInChildren<Image>();

        if (fadeMode == FadeMode.In) {
            color.a = 1;
        } else {
            color.a = 0;
        }
        image.color = color;
    }

    public override void OnUpdate(){
        if (IsCompleted) { return; }
        // Only In mode delays before fading; Out mode's delay counter starts at 0 after the fade
        // ends.
        if (fadeMode == FadeMode.In && delayTimer < delayTime) {
            delayTimer += Time.deltaTime;
            return;
        }
        timer += Time.deltaTime;
        Color imgCol = image.color;
        if (fadeMode == FadeMode.In) {
            // Alpha is linear in elapsed time; for example, fadeTime 2 and timer 0.5 give 0.75
            // when fading in and 0.25 when fading out.
            imgCol.a = 1 - (timer / fadeTime);
        } else {
            imgCol.a = (timer / fadeTime);
        }
        image.color = imgCol;

        if (timer >= fadeTime) {
            if (fadeMode == FadeMode.Out) {
                // The delay is counted only on frames after the fade has finished, while timer
                // keeps growing.
                delayTimer += Time.deltaTime;
                if(delayTimer >= delayTime){
                    OnCompleted();
                }
            } else{
                OnCompleted();
            }
        }
    }

    public enum FadeMode { In, Out }
}
