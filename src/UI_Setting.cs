/*
 * Shared settings panel for the BGM and effect toggles, extended by the pause and options screens.
 * The buttons flip the UserData flags and swap the button sprites, and the ad banner shows while
 * the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Setting : UI
{
    [Header("Bgm:")]
    [SerializeField]
    private Image bgm_button_image;
    [SerializeField]
    private Sprite bgm_on_sprite;
    [SerializeField]
    private Sprite bgm_off_sprite;

    [Header("Effect:")]
    [SerializeField]
    private Image effect_button_image;
    [SerializeField]
    private Sprite effect_on_sprite;
    [SerializeField]
    private Sprite effect_off_sprite;

    /// <summary>
    /// Protected so the subclasses can open their confirmation popups with it.
    /// </summary>
    [SerializeField]
    protected UI_AskPopup uI_askPopup;

    /// <summary>
    /// Only off states are applied at start, so the button images must show the on sprites as set
    /// up in the scene.
    /// </summary>
    protected virtual void Start()
    {
        // 버튼 초기화
        if (!UserData.onBgm)
            bgm_button_image.sprite = bgm_off_sprite;

        if (!UserData.onEffect)
            effect_button_image.sprite = effect_off_sprite;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        AdsManager.instance.ShowBanner();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        AdsManager.instance.HideBanner();
    }

    public void ClickBgmButton()
    {
        UserData.onBgm = !UserData.onBgm;
        bgm_button_image.sprite = UserData.onBgm ? bgm_on_sprite : bgm_off_sprite;
    }

    public void ClickEffectButton()
    {
        UserData.onEffect = !UserData.onEffect;
        effect_button_image.sprite = UserData.onEffect ? effect_on_sprite : effect_off_sprite;
    }
}
