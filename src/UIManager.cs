using UnityEngine;

/// <summary>
/// Holds the stage's UI: start, clear and game-over effects, button panel, fades, item pop-ups,
/// system message, story box and the touch point.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager _instance = null;
    public static UIManager instance
    {
        get
        {
            if (_instance == null)
            {
                // Used when the instance is read before Awake. It stays null when the scene has no
                // UIManager.
                _instance = FindObjectOfType<UIManager>();
            }

            return _instance;
        }
    }

    [Header("Effect_GameStartEnd")]
    [SerializeField] private GameObject gameStart_effect_obj;
    [SerializeField] private GameObject gameClear_effect_obj;
    [SerializeField] private GameObject gameOver_effect_obj;

    [Header("")]
    [SerializeField] private GameObject button_panel;
    [SerializeField] private GameObject pause_button;
    [SerializeField] private Effect_CrossFade effect_crossFade;
    [SerializeField] private Effect_TouchPoint effect_touchPoint;
    [SerializeField] private UI_AcquireItem uI_acquireItem;
    [SerializeField] private SystemMessage systemMessage;
    [SerializeField] private StoryManager storyManager;

    // False: a death offers the shield; true: a death leaves the stage.
    public bool _isDeadCheck = false;

    private void Awake()
    {
        // Awake always overwrites the reference, so each scene's manager replaces one found
        // earlier.
        _instance = this;
    }

    private void Update()
    {
        // Only the first touch, and only on its Began frame, so a held finger shows a single
        // point.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            effect_touchPoint.Show(Input.GetTouch(0).position);
        }
    }

    public void ShowStartEffect()
    {
        gameStart_effect_obj.SetActive(true);
    }

    public void ShowClearPanel()
    {
        gameClear_effect_obj.SetActive(true);
    }

    public void ShowDeadPanel()
    {
        gameOver_effect_obj.SetActive(true);
    }

    public void ActiveButtonPanel(bool b_active)
    {
        button_panel.SetActive(b_active);
    }

    public void ActivePauseButton(bool b_active)
    {
        pause_button.SetActive(b_active);
    }

    public void ShowCrossFadeEffect(Color color, float fadeOutTime, float fadeInTime)
    {
        effect_crossFade.ShowCrossFade(color, fadeOutTime, fadeInTime);
    }

    public void RegistAcquireItemBuffer(string itemName)
    {
        uI_acquireItem.RegistItemSprite(itemName);
    }

    public void ShowSystemMessage(string text)
    {
        systemMessage.Show(text);
    }

    public void CloseSystemMessage()
    {
        // Guarded so that closing an already hidden message does nothing.
        if (systemMessage.gameObject.activeSelf)
        {
            systemMessage.Close();
        }
    }

    public void ShowStoryPanel(string tag)
    {
        storyManager.Show(tag);
    }

    public void ShowStoryPanelForItem(string itemName)
    {
        storyManager.ShowForItem(itemName);
    }
}
