/*
 * Plays the game's sounds through two audio sources: a background music source and one shared
 * effect source that the Play methods fire one-shot clips on. Other scripts reach it through the
 * static instance, which Awake sets and which is otherwise found in the scene on first access.
 * Mute settings from UserData are applied in Start by zeroing a source's volume rather than
 * stopping it. Muted sources therefore keep running silently, and unmuting brings the sound back
 * at once.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    private static AudioManager _instance;
    public static AudioManager instance {
        get {
            // Covers reads that happen before any AudioManager's Awake has run; after that the
            // cached reference is returned.
            if (_instance == null) {
                _instance = FindObjectOfType<AudioManager>();
            }
            return _instance;
        }
    }

    private void Awake() {
        // Awake overwrites the cache, so an AudioManager that wakes later replaces the earlier one
        // as the instance.
        _instance = this;
    }

    [SerializeField] private AudioSource bgm_audioSource;
    [SerializeField] private AudioSource effect_audioSource;

    [SerializeField] private AudioClip touchEffect_audioClip;
    [SerializeField] private AudioClip enableUI_audioClip;
    [SerializeField] private AudioClip acquireItem_audioClip;
    [SerializeField] private AudioClip DayReward_audioClip;
    [SerializeField] private AudioClip Start_audioClip;
    [SerializeField] private AudioClip GameOver_audioClip;
    [SerializeField] private AudioClip Inven_Button_audioClip;
    [SerializeField] private AudioClip StageClear_audioClip;
    [SerializeField] private AudioClip ItemPopup_audioClip;
    [SerializeField] private AudioClip ButtonPuzzle_audioClip;
    [SerializeField] private AudioClip ButtonPuzzle_fail_audioClip;
    [SerializeField] private AudioClip ButtonPuzzle_Success_audioClip;
    [SerializeField] private AudioClip Puzzle_Clear_audioClip;
    [SerializeField] private AudioClip HintPage_audioClip;
    /// <summary>
    /// Indexed directly by Play_PianoSound; an index outside the array throws.
    /// </summary>
    [SerializeField] private AudioClip[] m_Piano_audioClip;
    /// <summary>
    /// Indexed directly by Play_Stage_SoundIndex; an index outside the array throws.
    /// </summary>
    [SerializeField] private AudioClip[] m_Stage_audioClipList;

    private void Start() {
        // Only the off case is applied here; when a setting is on, the volume set in the scene
        // stays.
        if(UserData.onBgm == false) {
            OnBgm(false);
        }
        if (UserData.onEffect == false) {
            OnEffect(false);
        }
    }

    public void OnBgm(bool b_on) {
        // Volume becomes exactly 1 or 0, so any other volume set in the inspector is replaced on
        // the first call.
        bgm_audioSource.volume = (b_on) ? 1 : 0;
    }

    public void OnEffect(bool b_on) {
        // PlayOneShot clips play at the source's volume, so a volume of 0 silences every effect
        // method below.
        effect_audioSource.volume = (b_on) ? 1 : 0;
    }

    public void PlayTouchSound() {
        effect_audioSource.PlayOneShot(touchEffect_audioClip);
    }

    public void PlayEnableUISound() {
        effect_audioSource.PlayOneShot(enableUI_audioClip);
    }

    public void PlayAcquireItemSound() {
        effect_audioSource.PlayOneShot(acquireItem_audioClip);
    }

    public void PlayEffectSound(AudioClip audioClip) {
        effect_audioSource.PlayOneShot(audioClip);
    }
    public void Play_PianoSound(int _pianoIndex)
    {
        effect_audioSource.PlayOneShot(m_Piano_audioClip[_pianoIndex]);
    }
    public void Play_DayReward_Sound()
    {
        effect_audioSource.PlayOneShot(DayReward_audioClip);
    }
    public void Play_StartSound()
    {
        effect_audioSource.PlayOneShot(Start_audioClip);

        // Music stops while the start clip plays and restarts from the beginning 2 seconds later.
        // Invoke finds PlayBGM by its string name, so renaming that method breaks the restart.
        bgm_audioSource.Stop();
        Invoke("PlayBGM", 2.0f);
    }
    void PlayBGM()
    {
        bgm_audioSource.Play();
    }
    public void Play_GameOverSound()
    {
        effect_audioSource.PlayOneShot(GameOver_audioClip);
    }
    public void Play_Inven_ButtonSound()
    {
        effect_audioSource.PlayOneShot(Inven_Button_audioClip);
    }
    public void Play_StageClearSound()
    {
        effect_audioSource.PlayOneShot(StageClear_audioClip);
    }
    public void Play_ItemPopup_Sound()
    {
        effect_audioSource.PlayOneShot(ItemPopup_audioClip);
    }
    public void Play_ButtonPuzzle_Sound()
    {
        effect_audioSource.PlayOneShot(ButtonPuzzle_audioClip);
    }
    public void Play_ButtonPuzzle_fail_Sound()
    {
        effect_audioSource.PlayOneShot(ButtonPuzzle_fail_audioClip);
    }
    public void Play_ButtonPuzzle_Success_Sound()
    {
        effect_audioSource.PlayOneShot(ButtonPuzzle_Success_audioClip);
    }
    public void Play_Puzzle_Clear_Sound()
    {
        effect_audioSource.PlayOneShot(Puzzle_Clear_audioClip);
    }
    public void Play_HintPage_Sound()
    {
        effect_audioSource.PlayOneShot(HintPage_audioClip);
    }
    public void Play_Stage_SoundIndex(int _index)
    {
       // Only scene Stage_06 has a special case: clip 14 first stops whatever the effect source is
       // playing.
       switch(LoadingSceneManager.GetCurrentSceneName())
        {
            case "Stage_06":
                if(_index==14)
                {
                    effect_audioSource.Stop();
                }
                break;
        }
        effect_audioSource.PlayOneShot(m_Stage_audioClipList[_index]);
    }
    public void Stop_StageSound()
    {
        // Halts the shared effect source, not just stage clips.
        effect_audioSource.Stop();
    }
}
