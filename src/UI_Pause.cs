/// <summary>
/// Pause screen built on the shared settings panel: while enabled it sets GameController.pause, and
/// it asks for confirmation before leaving for the stage select scene.
/// </summary>
public class UI_Pause : UI_Setting
{
    protected override void OnEnable()
    {
        base.OnEnable();
        GameController.pause = true;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GameController.pause = false;
    }

    public void ClickHomeButton()
    {
        uI_askPopup.Show(AskPopupType.home, ClickHomeYesButton);
    }

    private void ClickHomeYesButton()
    {
        LoadingSceneManager.LoadScene("StageSelectScene", true);
    }
}
