/*
 * Plays a clip chosen in the inspector through AudioManager's shared effect source when the UI
 * element it sits on is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayUIButtonClickSound2 : MonoBehaviour, IPointerClickHandler {
    [SerializeField] private AudioClip effect_audioClip;

    public void OnPointerClick (PointerEventData eventData) {
        AudioManager.instance.PlayEffectSound(effect_audioClip);
    }

    
}
