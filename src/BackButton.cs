using UnityEngine;

/// <summary>
/// Back key: closes the newest registered panel; with none open on the map, asks to quit.
/// </summary>
public class BackButton : MonoBehaviour
{
    // Set on the map only.
    [SerializeField] private StageSelectSceneManager stageSelectSceneManager;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (BackButtonController.IsExistRegisteredShowingUI())
            {
                BackButtonController.CloseCurrentShowingUI();
            }
            else if (stageSelectSceneManager != null)
            {
                stageSelectSceneManager.ShowAskPopup(AskPopupType.quit, Application.Quit, null);
            }
        }
    }
}
