/*
 * Fades a full-screen UI Image to a color and optionally back to transparent by driving its color
 * each frame. ShowFadeOut only fades in to black and leaves the object active. ShowCrossFade
 * chains FadeOut and then FadeIn on the same color and deactivates the object afterwards. Timing
 * uses scaled Time.deltaTime, so a fade stalls while Time.timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Effect_CrossFade : MonoBehaviour
{
    private Image image = null;

    private void Awake ()
    {
        image = GetComponent<Image>();
    }

    public void ShowFadeOut(float time)
    {
        // Activation must come first: a coroutine cannot start on an inactive GameObject, and
        // activating it also runs Awake, which caches the Image.
        gameObject.SetActive(true);
        StartCoroutine(FadeOut(Color.black, time));
    }

    public void ShowCrossFade (Color color, float fadeOutTime, float fadeInTime)
    {
        gameObject.SetActive(true);
        StartCoroutine(CrossFade(color, fadeOutTime, fadeInTime));
    }

    IEnumerator FadeIn (Color fromColor, float duration)
    {
        // Keeps the RGB and lerps only alpha down to 0. For example, with a duration of 0.7 at
        // 0.35 s elapsed, t is 0.5 and alpha is half of fromColor's.
        Color toColor = new Color(fromColor.r, fromColor.g, fromColor.b, 0);

        float elapsedTime = 0;
        while(elapsedTime < duration)
        {
            image.color = Color.Lerp(fromColor, toColor, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

    IEnumerator FadeOut (Color toColor, float duration)
    {
        Color fromColor = new Color(toColor.r, toColor.g, toColor.b, 0);

        float elapsedTime = 0;
        while(elapsedTime < duration)
        {
            image.color = Color.Lerp(fromColor, toColor, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

    IEnumerator CrossFade (Color color, float fadeOutTime, float fadeInTime)
    {
        // Yielding the started coroutine makes FadeIn wait until FadeOut has finished.
        yield return StartCoroutine(FadeOut(color, fadeOutTime));
        yield return StartCoroutine(FadeIn(color, fadeInTime));
        gameObject.SetActive(false);
    }
}
