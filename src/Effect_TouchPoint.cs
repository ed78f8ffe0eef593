/*
 * Shows a short pop effect where the screen was touched. Show converts the screen position to a
 * local offset in the parent, reactivates the object and restarts a 0.2-second scale from half
 * size to full size; when the effect ends, the object hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effect_TouchPoint : MonoBehaviour
{
    private bool b_onEffect = false;
    private Vector2 canvasSize;
    private Coroutine effectCoroutine = null;

    private void Awake()
    {
        // The parent's size is read only once, so later changes to the canvas size are not seen.
        canvasSize = transform.parent.GetComponent<RectTransform>().sizeDelta;
    }

    public void Show(Vector2 pos)
    {
        gameObject.SetActive(true);
        transform.localPosition = GetPosForScreenPos(pos);

        // Stopping the previous effect prevents its ending from hiding the object partway through
        // the new effect.
        if(b_onEffect && effectCoroutine != null)
        {
            StopCoroutine(effectCoroutine);
        }

        effectCoroutine = StartCoroutine(Effect());
    }

    IEnumerator Effect()
    {
        b_onEffect = true;

        float duration = 0.2f;
        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            transform.localScale = Vector2.Lerp(Vector2.one * 0.5f, Vector2.one, elapsedTime / duration);
            yield return null;
        }

        b_onEffect = false;
        gameObject.SetActive(false);
    }

    Vector2 GetPosForScreenPos(Vector2 touchPos)
    {
        // Maps the touch to an offset from the parent's center. For example, on a 1080×1920 screen
        // with a 720×1280 canvas, a touch at (810, 480) normalizes to (0.75, 0.25) and maps to
        // (180, -320).
        Vector2 normalizedPos = new Vector2(touchPos.x / Screen.width, touchPos.y / Screen.height);

        touchPos.x = (normalizedPos.x - 0.5f) * canvasSize.x;
        touchPos.y = (normalizedPos.y - 0.5f) * canvasSize.y;
        return touchPos;
    }
}
