/*
 * Plays AudioManager's touch sound whenever the UI element it sits on is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayUIButtonClickSound : MonoBehaviour, IPointerClickHandler{
    public void OnPointerClick (PointerEventData eventData) {
        AudioManager.instance.PlayTouchSound();
    }
}
