/*
 * Drives one entry in the stage select list. On Start it reads the stage's saved StageState and
 * sets up its panels or plays its open animation. Its buttons toggle the stage's info panel or ask
 * StageSelectSceneManager to enter the stage. Clicks are ignored while the manager is in its
 * Effect state. State changes go through ChangeState, so the field and UserData stay in step.
 */
using UnityEngine;

public class Stage : MonoBehaviour {
    public static readonly int MAX_STAGE = 7;

    [SerializeField] private int stageNum;
    private StageState state;

    private Animator animator;

    [SerializeField] private GameObject lock_panel;
    [SerializeField] private GameObject open_panel;
    [SerializeField] private StageInfo stageInfo;

    [SerializeField] private StageSelectSceneManager manager;

    [SerializeField] private AudioClip unlock_audioClip;

    private void Awake() {
        animator = GetComponent<Animator>();
    }

    private void Start() {
        LoadData();
    }

    private void LoadData() {
        state = UserData.GetStageState(stageNum);

        switch (state) {
            // Locked stages keep their panels as set in the scene.
            case StageState.Lock:
                break;
            // A stage waiting to be revealed scrolls the list to itself and plays the Open
            // animation; only ActiveOpenPanel swaps its lock panel for the open one.
            case StageState.NeedOpenEffect:
                manager.NotifyShowStageInfo(stageNum);
                animator.Play("Open");
                break;
            case StageState.Open:
            case StageState.Clear:
                ActiveOpenPanel();
                break;
        }
    }

    public void ClickButton() {
        if (manager.IsCanClickButton()) {
            // Locked stages never open the info panel. An info panel that is already open is
            // closed instead, so the button toggles it.
            if (state != StageState.Lock) {
                if (IsOpenStageInfoPanel()) {
                    CloseStageInfoPanel();
                }
                else {
                    stageInfo.gameObject.SetActive(true);
                    manager.NotifyShowStageInfo(stageNum);
                }
            }
        }
    }

    public void ClickEntranceButton() {
        manager.EntranceStage(stageNum);
    }
    
    public bool IsOpenStageInfoPanel() {
        return stageInfo.gameObject.activeInHierarchy;
    }

    public void CloseStageInfoPanel() {
        stageInfo.Close();
    }

    private void ChangeState(StageState state) {
        this.state = state;
        UserData.ChangeStageState(stageNum, state);
    }

    private void PlayUnlockEffectSound() {
        AudioManager.instance.PlayEffectSound(unlock_audioClip);
    }

    private void ChangeToOpenState() {
        ChangeState(StageState.Open);

        ActiveOpenPanel();
        // Puts the manager back in its None state, so buttons accept clicks again.
        manager.ChangeStateToNone();
    }

    private void ActiveOpenPanel() {
        lock_panel.SetActive(false);
        open_panel.SetActive(true);
    }
}
