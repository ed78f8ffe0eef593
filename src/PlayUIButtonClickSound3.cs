/*
 * Forwards a stage clip index to AudioManager.Play_Stage_SoundIndex; it implements no pointer
 * interface.
 */
using UnityEngine;

public class PlayUIButtonClickSound3 : MonoBehaviour
{
    public void OnPointerClick(int _index) {
        AudioManager.instance.Play_Stage_SoundIndex(_index);
    }
    
}
