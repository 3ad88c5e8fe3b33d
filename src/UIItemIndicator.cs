/*
 * Shows a short message on one shared indicator. DisplayText runs a coroutine on the single
 * surviving instance, which sets the text, holds it for half a second and then fades it out. Any
 * instance that wakes after the first destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIItemIndicator : MonoBehaviour
{
    static Text text;
    static UIItemIndicator uiII;
    static Image image;
    static Coroutine currentRoutine;
    static bool running = false;

    private void Awake()
    {
        if(uiII != null)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            uiII = this;
        }

        image = GetComponent<Image>();
        text = GetComponentInChildren<Text>();
    }

    public static void DisplayText(string message)
    {

        // Stopping the running fade lets the new message start at full opacity, instead of two
        // fades writing the same colors.
        if (running)
            uiII.StopCoroutine(currentRoutine);

        currentRoutine = uiII.StartCoroutine(uiII.ShowMessage(message));
    }
    IEnumerator ShowMessage(string message)
    {
        running = true;
        float rateOfDisappearance = 0.1f;

        //set all the values
        text.text = message;
        Color textColor = text.color;
        Color bgColor = image.color;
        textColor.a = 1; 
        text.color = textColor;
        bgColor.a = 0.5f;
        image.color = bgColor;

        yield return new WaitForSeconds(.5f);

        // Background alpha drops by 0.05 and text alpha by 0.1 every 0.1 seconds, so from 0.5 and
        // 1 both near zero after about ten steps.
        while (image.color.a > 0)
        {
            textColor.a -= rateOfDisappearance;
            text.color = textColor;

            bgColor.a -= rateOfDisappearance/2f;
            image.color = bgColor;

            yield return new WaitForSeconds(0.1f);
        }

        running = false;
    }


}
