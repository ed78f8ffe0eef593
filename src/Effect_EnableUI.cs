/*
 * Animates a UI element each time it is enabled and again when Hide is called, with the effect
 * chosen by the serialized enableType. type_1 scales up from half size, type_2 grows its height
 * from zero, and type_3 slides down from 50 units above its rest position; on exit, type_3 also
 * fades a CanvasGroup out. Awake records the rest size or position in originVec, so each animation
 * returns to it. m_state reads effect while a coroutine runs, which callers can poll through
 * IsStateNone. Durations use unscaled time, so the animations still play while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Effect_EnableUI : MonoBehaviour
{
    enum State { none = 0, effect }
    enum EnableType { type_1 = 0, type_2, type_3 }

    private State m_state = State.none;

    [SerializeField] private EnableType enableType = EnableType.type_1;
    [SerializeField] private bool b_playSound = true;

    private RectTransform rectTransform;
    private Vector2 originVec;
    private CanvasGroup canvasGroup;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();

        // Only type_2 and type_3 need a stored rest value; type_1 reads the current localScale on
        // every enable instead.
        switch (enableType)
        {
            case EnableType.type_2:
                originVec = rectTransform.sizeDelta;
                break;

            case EnableType.type_3:
                originVec = rectTransform.localPosition;
                // Ensures that a CanvasGroup exists for type_3, because OnEnable and the exit
                // animation both write its alpha.
                canvasGroup = GetComponent<CanvasGroup>();
                if (canvasGroup == null)
                {
                    canvasGroup = gameObject.AddComponent<CanvasGroup>();
                }
                break;
        }
    }

    private void OnEnable()
    {
        switch (enableType)
        {
            case EnableType.type_1:
                StartCoroutine(EnableEffect1(Vector3.one * 0.5f, rectTransform.localScale));
                break;

            case EnableType.type_2:
                StartCoroutine(EnableEffect2(new Vector2(originVec.x, 0), originVec, true));
                break;

            case EnableType.type_3:
                // Restores full opacity after a previous Hide has faded it to about zero.
                canvasGroup.alpha = 1;
                StartCoroutine(EnableEffect3(new Vector3(originVec.x, originVec.y + 50, 0), originVec, true));
                break;
        }

        if(b_playSound)
        {
            // The sound plays on every enable when b_playSound is set, whatever the effect type.
            AudioManager.instance.PlayEnableUISound();
        }
    }

    IEnumerator EnableEffect1(Vector3 fromScale, Vector3 toScale)
    {
        m_state = State.effect;

        float duration = 0.15f;
        float elapsedTime = 0;
        while(elapsedTime < duration)
        {
            // Time advances before the lerp, so the final frame's t can pass 1; Vector3.Lerp
            // clamps t, so the element lands exactly on its target.
            elapsedTime += Time.unscaledDeltaTime;
            rectTransform.localScale = Vector3.Lerp(fromScale, toScale, elapsedTime / duration);
            yield return null;
        }

        m_state = State.none;
    }

    IEnumerator EnableEffect2(Vector2 fromSizeDelta, Vector2 toSizeDelta, bool b_show)
    {
        m_state = State.effect;

        // Hiding takes half as long as showing: 0.075 s against 0.15 s.
        float duration = b_show ? 0.15f : 0.075f;
        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.unscaledDeltaTime;
            rectTransform.sizeDelta = Vector3.Lerp(fromSizeDelta, toSizeDelta, elapsedTime / duration);
            yield return null;
        }

        m_state = State.none;

        if(!b_show)
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator EnableEffect3(Vector3 from, Vector3 to, bool b_show)
    {
        m_state = State.effect;

        float duration = b_show ? 0.15f : 0.075f;
        float elapsedTime = 0;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.unscaledDeltaTime;
            rectTransform.localPosition = Vector3.Lerp(from, to, elapsedTime / duration);

            if (!b_show)
            {
                // Opacity falls linearly with progress. For example, at 0.05 s of 0.075 s the
                // alpha is about 0.33.
                canvasGroup.alpha = 1 - elapsedTime / duration;
            }

            yield return null;
        }

        m_state = State.none;

        if (!b_show)
        {
            // This deactivates the parent object, so the whole containing panel hides, not just
            // this element.
            transform.parent.gameObject.SetActive(false);
        }
    }

    public bool IsStateNone ()
    {
        return m_state == State.none;
    }

    public void Hide()
    {
        switch(enableType)
        {
            case EnableType.type_2:
                StartCoroutine(EnableEffect2(originVec, new Vector2(originVec.x, 0), false));
                break;

            case EnableType.type_3:
                StartCoroutine(EnableEffect3(originVec, new Vector3(originVec.x, originVec.y + 50, 0), false));
                break;

            // type_1 has no exit animation and is disabled at once.
            default:
                gameObject.SetActive(false);
                break;
        }
    }
}
