/*
 * A scene singleton that holds the current game state and room number and performs the work tied
 * to each state change. Awake enters Init, which clears the user-data and quest handlers and loads
 * the puzzle, object and item databases and the inventory; Start then enters Start, which shows
 * the start banner. Other states are entered by outside callers: Play enables the camera and
 * buttons, Clear records progress and unlocks stages, and Dead shows the dead panel. Room moves
 * adjust curRoom and wrap the camera move in a cross-fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    private static GameController _instance = null;
    public static GameController instance
    {
        get
        {
            // The object is found lazily if it is accessed before this Awake runs; Awake then
            // assigns itself directly.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
            }

            return _instance;
        }

    }

    [SerializeField] private CameraController cameraController;

    private int curRoom = 1;
    private List<vv_Handler> eventHandler_list = new List<vv_Handler>();
    private GameState m_gameState;

    private void Awake()
    {
        _instance = this;
        ChangeGameState(GameState.Init);
    }

    private void Start()
    {
        ChangeGameState(GameState.Start);
    }

    public int GetCurRoom()
    {
        return curRoom;
    }

    /// <summary>
    /// Pausing is global through Time.timeScale: scaled waits and deltaTime stop, while unscaled
    /// effects keep running. The getter reports true only when timeScale is exactly 0.
    /// </summary>
    public static bool pause
    {
        set
        {
            if (value)
            {
                Time.timeScale = 0f;
            }
            else Time.timeScale = 1f;
        }
        get
        {
            return Time.timeScale == 0f;
        }
    }

    public bool IsGameState (GameState state)
    {
        return m_gameState == state;
    }

    public void ChangeGameState (GameState state)
    {
        // The state is stored before the side effects run, so any code reached from a case already
        // sees the new state.
        m_gameState = state;
        switch(state)
        {
            case GameState.Init:
                UserData.ClearHandler();

                QuestManager.notify_handler = null;
                PuzzleDataBase.instance.LoadData();
                ObjDataBase.instance.LoadData();
                ItemDataBase.instance.LoadData();
                Inventory.instance.Init();
                break;

            case GameState.Start:
                UIManager.instance.ShowStartEffect();
                break;

            case GameState.Story:
                UIManager.instance.ActiveButtonPanel(false);
                break;

            case GameState.Play:
                cameraController.OnControl();
                UIManager.instance.ActiveButtonPanel(true);
                break;

            case GameState.Clear:
                Clear();
                break;

            case GameState.Dead:
                Dead();
                break;
        }
    }

    public void MovePreviousRoom (int moveRoomCount, vv_Handler handler)
    {
        // curRoom changes before the fade starts, and it is not range-checked here.
        curRoom -= moveRoomCount;
        StartCoroutine(MoveRoom(handler));
    }

    public void MoveNextRoom (int moveRoomCount, vv_Handler handler)
    {
        curRoom += moveRoomCount;
        StartCoroutine(MoveRoom(handler));
    }

    IEnumerator MoveRoom (vv_Handler handler)
    {
        UIManager.instance.ActiveButtonPanel(false);

        // The 0.7 s waits match the fade-out and fade-in, so the camera jumps while the screen is
        // fully black. Buttons and the handler resume only after the fade-in finishes.
        UIManager.instance.ShowCrossFadeEffect(Color.black, 0.7f, 0.7f);
        yield return new WaitForSeconds(0.7f);

        cameraController.MoveToRoom();
        yield return new WaitForSeconds(0.7f);

        UIManager.instance.ActiveButtonPanel(true);

        if (handler != null)
        {
            handler.Invoke();
        }
    }

    void Clear()
    {
        // The stage number is parsed from the scene name; for example, "Stage_09" gives 9.
        int currentStage = int.Parse(LoadingSceneManager.GetCurrentSceneName().Replace("Stage_", string.Empty));

        // Only a first clear, while the stage is still Open, changes its state, advances the quest
        // whose enum value equals the stage number and unlocks the achievement; replays skip this.
        if (UserData.GetStageState(currentStage) == StageState.Open)
        {
            UserData.ChangeStageState(currentStage, StageState.Clear);
            QuestManager.instance.ProgressQuest((QuestInfo.QuestType)currentStage);
            GPGSManager.UnlockAchievementStageClear(currentStage);
        }

        // Only a Lock stage is unlocked, and it is marked NeedOpenEffect. Stages 1 to 8, 11 and 12
        // open the next stage. Stage 9 opens 10 only when the magnet item is held, and stage 10
        // opens 11 only when it is not. For example, clearing 9 without the magnet opens nothing.
        if (currentStage <= 8 && UserData.GetStageState(currentStage + 1) == StageState.Lock)
        {
            UserData.ChangeStageState(currentStage + 1, StageState.NeedOpenEffect);
        }
        else if (currentStage == 9 && UserData.GetStageState(10) == StageState.Lock && Inventory.instance.IsExistItem("Item_neodymiumMagnet"))
        {
            UserData.ChangeStageState(10, StageState.NeedOpenEffect);        
        }
        else if(currentStage == 10 && UserData.GetStageState(11) == StageState.Lock && !Inventory.instance.IsExistItem("Item_neodymiumMagnet"))
        {
            UserData.ChangeStageState(11, StageState.NeedOpenEffect);     
        }
        else if (currentStage == 11 && UserData.GetStageState(currentStage + 1) == StageState.Lock)
        {
            UserData.ChangeStageState(12, StageState.NeedOpenEffect);      
        }
        else if(currentStage == 12 && UserData.GetStageState(currentStage + 1) == StageState.Lock)
        {
            UserData.ChangeStageState(13, StageState.NeedOpenEffect);     
        }

        // The clear panel is shown whether or not anything was unlocked.
        UIManager.instance.ShowClearPanel();
    }

    void Dead()
    {
        UIManager.instance.ShowDeadPanel();
    }
}
