/*
 * Fades the attached UI Image's alpha over duration seconds: fadeOut takes it up to opaque and
 * fadeIn back to transparent. The RGB read from the image in Start is kept throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOutIn : MonoBehaviour
{
    public float duration = 5f;

    private Image fadeBlack;
    private Color color;

    // Start is called before the first frame update
    void Start()
    {
        fadeBlack = GetComponent<Image>();

        color = fadeBlack.color;
    }

    //ALWAYS START BY FADING OUT
    public void fadeOut()
    {
        StartCoroutine(this.fadeOutAction());
    }

    IEnumerator fadeOutAction()
    {
        float initial_time = Time.time;
        // Alpha is tracked on a 0–255 scale and divided by 255 when applied; with duration 5, at
        // 2.5 seconds alpha_val is 127.5 and color.a is 0.5.
        float alpha_val = (Time.time - initial_time) / duration * 255;
        while (alpha_val <= 255)
        {
            color.a = alpha_val / 255f;
            fadeBlack.color = color;
            Debug.Log(fadeBlack.color.a);

            alpha_val = (Time.time - initial_time) / duration * 255;
            yield return null;
        }
    }

    public void fadeIn()
    {
        StartCoroutine(this.fadeInAction());
    }

    IEnumerator fadeInAction()
    {
        float initial_time = Time.time;
        // Mirror of fadeOutAction, counting down from 255 until the value drops below zero.
        float alpha_val = 255 - (Time.time - initial_time) / duration * 255;
        while (alpha_val >= 0)
        {
            color.a = alpha_val / 255f;
            fadeBlack.color = color;
            Debug.Log(fadeBlack.color.a);

            alpha_val = 255 - (Time.time - initial_time) / duration * 255;
            yield return null;
        }
    }
}
