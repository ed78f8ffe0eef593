/*
 * Runs the stage select screen. It shows coin and ticket counts and the quest and attendance
 * alerts, opens menu panels, and enters a stage by spending a ticket and loading that stage's
 * scene. A two-value state gates input: while it is Effect, set during the list's scroll move, the
 * click handlers here and in Stage do nothing. Start hooks UserData, quest and attendance
 * callbacks to the refresh methods, so counts and alerts update when that data changes. Start also
 * scrolls back to the stage entered last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageSelectSceneManager : MonoBehaviour {
    /// <summary>
    /// Static, so it survives loading a stage scene and coming back; 0 means no stage has been
    /// entered yet, and then no scroll happens.
    /// </summary>
    private static int lastShowingStage = 0;

    private enum StageSelectSceneState {
        None,
        Effect
    }

    private StageSelectSceneState state;

    [SerializeField] private Text coin_text;
    [SerializeField] private Text ticket_text;

    [SerializeField] private GameObject shop_panel;
    [Header("Quest")]
    [SerializeField] private GameObject quest_alram_obj;
    [SerializeField] private GameObject quest_panel;
    [Header("Attendance")]
    [SerializeField] private GameObject attendance_alram_obj;
    [SerializeField] private GameObject attendance_panel;
    [Header("")]
    [SerializeField] private GameObject option_panel;


    [SerializeField] private UI_AskPopup uI_askPopup;

    [Header("Stage")]
    [SerializeField] private StageScrollRect stage_scrollRect;
    [SerializeField] private Stage[] stages;

    private List<vv_Handler> eventHandler_list = new List<vv_Handler>();

    private void Start() {
        UpdateCoinCount();
        UpdateTicketCount();
        ActiveAlramForExistClearAbleQuest();
        ActiveAlramForCanAttendance();
        // The back-button list is static, so it is emptied here before this scene's panels
        // register.
        BackButtonController.Init();

        UserData.RegisterCoinCountHandler(UpdateCoinCount, true);
        UserData.RegisterTicketCountHandler(UpdateTicketCount, true);
        UI_Quest.questAlram_handler = ActiveAlramForExistClearAbleQuest;
        UI_Attendance.attendanceAlram_handler = ActiveAlramForCanAttendance;
        QuestManager.notify_handler = ActiveAlramForExistClearAbleQuest;

        // The attendance panel opens by itself when attendance is available.
        if (AttendanceManager.instance.IsCanAttendance()) {
            attendance_panel.SetActive(true);
        }

        //Unlock Achieve
        GPGSManager.UnlockAchievementGameDownload();

        if (lastShowingStage != 0) {
            stage_scrollRect.ShowStage(lastShowingStage);
        }
    }

    public bool IsCanClickButton() {
        return state == StageSelectSceneState.None;
    }

    public void ClickShopButton() {
        if (IsCanClickButton()) {
            shop_panel.SetActive(true);
        }
    }

    public void ClickQuestButton() {
        if (IsCanClickButton()) {
            quest_panel.gameObject.SetActive(true);
        }
    }

    public void ClickAttendanceButton() {
        if (IsCanClickButton()) {
            attendance_panel.SetActive(true);
        }
    }

    public void ClickAchievementbutton() {
        // Unlike the other menu buttons, this one is not blocked during an effect.
        GPGSManager.ShowAchievement();
    }

    public void ClickOptionButton() {
        if (IsCanClickButton()) {
            option_panel.SetActive(true);
        }
    }

    public void ChangeStateToNone() {
        state = StageSelectSceneState.None;
    }

    public void ChangeStateToEffect() {
        state = StageSelectSceneState.Effect;
    }

    public void CloseStageInfoPanel() {
        // Only the first open info panel found is closed.
        for (int a = 0; a < stages.Length; a++) {
            if (stages[a].IsOpenStageInfoPanel()) {
                stages[a].CloseStageInfoPanel();
                break;
            }
        }
    }

    public void NotifyShowStageInfo(int stage) {
        stage_scrollRect.ShowStage(stage);
    }

    public void EntranceStage(int stage) {
        if (IsCanClickButton()) {
            // With no ticket left, nothing is spent; a shortage popup appears instead, and its
            // first button opens the shop.
            if (UserData.ticket > 0) {
                UserData.ticket -= 1;
                // Recorded before the scene load, so the list returns to this stage next time.
                lastShowingStage = stage;
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_01);
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_05);
                QuestManager.instance.ProgressQuest(QuestInfo.QuestType.Ticket_10);

                // 게임 아이템 사용
                GPGSManager.UnlockAchievementUseGameItem();

                // The stage number is padded to two digits, so stage 3 loads scene Stage_03;
                // AudioManager checks scene names of this form, such as Stage_06.
                LoadingSceneManager.LoadScene(string.Format("Stage_{0}", stage.ToString("D2")), true);
            }
            else {
                uI_askPopup.Show(AskPopupType.shortageTicket, ClickShopButton, null);
            }
        } 
    }

    public void ShowAskPopup(AskPopupType type, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler) {
        uI_askPopup.Show(type, firstButtonHandler, secondButtonHandler);
    }

    public void ShowAskPopup (AskPopupType type, string asktext, vv_Handler firstButtonHandler, vv_Handler secondButtonHandler) {
        uI_askPopup.Show(type, asktext, firstButtonHandler, secondButtonHandler);
    }

    private void UpdateCoinCount() {
        // The text fields may be unassigned, and then the update is skipped.
        if (coin_text != null) {
            coin_text.text = UserData.coin.ToString();
        }
    }

    private void UpdateTicketCount() {
        if (ticket_text != null) {
            ticket_text.text = UserData.ticket.ToString();
        }
    }

    public void ActiveAlramForExistClearAbleQuest() {
        // Each call sets the alert to the result of the current check, so calling it after a
        // change can hide an alert as well as show one.
        if (QuestManager.instance.IsExistClearAbleQuest()) 
            quest_alram_obj.SetActive(true);
        else
            quest_alram_obj.SetActive(false);
    }

    public void ActiveAlramForCanAttendance() {
        if (AttendanceManager.instance.IsCanAttendance())
            attendance_alram_obj.SetActive(true);
        else
            attendance_alram_obj.SetActive(false);
    }
}
