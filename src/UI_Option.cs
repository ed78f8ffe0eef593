/*
 * Options screen with three tabs (sound, game info and language) laid out as a carousel of three
 * slots, where the clicked tab ends in the rightmost slot. Clicking a tab swaps the visible panel,
 * then rotates the carousel one step with 0.25 s slides. The tab that has to wrap around is
 * hidden, jumped to its new slot and shown again by Invoke once the slides end. Meanwhile two
 * temporary images fade and slide its sprite out of one edge and into the other. The language tab
 * asks for confirmation and reloads the title scene; game info buttons open outside pages, mail
 * and the credits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UI_Option : UI_Setting
{
    /// <summary>
    /// The tab slots start as game info 0, language 1 and sound 2 and only rotate, so they stay a
    /// permutation of 0, 1 and 2 in that cyclic order.
    /// </summary>
    private int gameInfoTapPoint;
    /// <summary>
    /// Index picked in the language list, kept until the confirmation popup's yes button applies
    /// it.
    /// </summary>
    private int selectedLanguageIndex;

    [SerializeField]
    private Image leftTempTap_image;
    [SerializeField]
    private Image rightTempTap_image;

    [Header("Sound Tap")]
    [SerializeField]
    private Button soundTap_button;
    [SerializeField]
    private GameObject sound_panel;
    private int soundTapPoint = 2;

    [Header("GameInfo Tap")]
    [SerializeField]
    private Button gameInfoTap_button;
    [SerializeField]
    private GameObject gameInfo_panel;
    [SerializeField]
    private GameObject credit_panel;
    [SerializeField]
    private Image privacyPolicy_button_image;
    [SerializeField]
    private Image moreGame_button_image;
    [SerializeField]
    private Image mail_button_image;
    [SerializeField]
    private Image facebook_button_image;

    [Header("Language Tap")]
    [SerializeField]
    private Button languageTap_button;
    [SerializeField]
    private GameObject language_panel;
    private int languageTapPoint = 1;
    [SerializeField]
    private Button[] language_buttons;
    /// <summary>
    /// Must follow the Language enum order, since one index picks the display name, the button and,
    /// after a cast, the enum value.
    /// </summary>
    private string[] languages = new string[]
    { "한국어",
            "ENGLISH",
            "日本語",
            "中文(繁體)",
            "简体中文",
            "FRANÇAIS",
            "DEUTSCH",
            "ESPAÑOL",
            "PORTUGUÊS",
            "РУССКИЙ"
    };

    protected override void Start()
    {
        base.Start();
        // The button for the current language is disabled so it cannot be chosen again.
        language_buttons[(int)UserData.language].interactable = false;
    }

    public void ClickSoundTap()
    {
        // 사용중이던 패널 인터렉션 가능한 상태로
        if (gameInfo_panel.activeInHierarchy)
        {
            gameInfoTap_button.interactable = true;
            gameInfo_panel.SetActive(false);
        }
        else if (language_panel.activeInHierarchy)
        {
            languageTap_button.interactable = true;
            language_panel.SetActive(false);
        }

        // The clicked tab is non-interactable while its panel shows; the tab whose panel was just
        // closed becomes clickable again.
        soundTap_button.interactable = false;
        sound_panel.SetActive(true);

        // From slot 0 the carousel turns left: the other two tabs slide one slot left and this tab
        // wraps to slot 2. It stays hidden for 0.25 s until ActiveSoundTap shows it, while the
        // temp images carry its sprite out past the left edge and in from the right.
        if (soundTapPoint == 0)
        {
            gameInfoTapPoint = 0;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(1), GetPosForPoint(0), 0.25f));
            languageTapPoint = 1;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(2), GetPosForPoint(1), 0.25f));
            soundTap_button.gameObject.SetActive(false);
            soundTapPoint = 2;
            soundTap_button.transform.localPosition = GetPosForPoint(2);
            Invoke("ActiveSoundTap", 0.25f);

            SetLeftTapTempImage(soundTap_button.image.sprite, Vector2.left);
            SetRightTapTempImage(soundTap_button.image.sprite, Vector2.left);
        }
        else if (soundTapPoint == 1)
        {
            // From slot 1 the carousel turns right: this tab and the one left of it slide one slot
            // right, and the tab in slot 2 wraps to slot 0, reappearing via Invoke. The temp
            // images slide that tab's sprite in from the left and out to the right. A tab already
            // in slot 2 moves nothing.
            languageTapPoint = 1;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(0), GetPosForPoint(1), 0.25f));
            soundTapPoint = 2;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(1), GetPosForPoint(2), 0.25f));
            gameInfoTap_button.gameObject.SetActive(false);
            gameInfoTapPoint = 0;
            gameInfoTap_button.transform.localPosition = GetPosForPoint(0);
            Invoke("ActiveGameInfoTap", 0.25f);

            SetLeftTapTempImage(gameInfoTap_button.image.sprite, Vector2.right);
            SetRightTapTempImage(gameInfoTap_button.image.sprite, Vector2.right);
        }
    }

    public void ClickLanguageTap()
    {
        // 사용중이던 패널 인터렉션 가능한 상태로
        if (sound_panel.activeInHierarchy)
        {
            soundTap_button.interactable = true;
            sound_panel.SetActive(false);
        }
        else if (gameInfo_panel.activeInHierarchy)
        {
            gameInfoTap_button.interactable = true;
            gameInfo_panel.SetActive(false);
        }

        languageTap_button.interactable = false;
        language_panel.SetActive(true);

        // Same rotation as ClickSoundTap, with the language tab as the one that ends in slot 2.
        if (languageTapPoint == 0)
        {
            soundTapPoint = 0;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(1), GetPosForPoint(0), 0.25f));
            gameInfoTapPoint = 1;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(2), GetPosForPoint(1), 0.25f));
            languageTap_button.gameObject.SetActive(false);
            languageTapPoint = 2;
            languageTap_button.transform.localPosition = GetPosForPoint(2);
            Invoke("ActiveLanguageTap", 0.25f);

            SetLeftTapTempImage(languageTap_button.image.sprite, Vector2.left);
            SetRightTapTempImage(languageTap_button.image.sprite, Vector2.left);
        }
        else if (languageTapPoint == 1)
        {
            gameInfoTapPoint = 1;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(0), GetPosForPoint(1), 0.25f));
            languageTapPoint = 2;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(1), GetPosForPoint(2), 0.25f));
            soundTap_button.gameObject.SetActive(false);
            soundTapPoint = 0;
            soundTap_button.transform.localPosition = GetPosForPoint(0);
            Invoke("ActiveSoundTap", 0.25f);

            SetLeftTapTempImage(soundTap_button.image.sprite, Vector2.right);
            SetRightTapTempImage(soundTap_button.image.sprite, Vector2.right);
        }
    }

    public void ClickLanguageButton(int languageIndex)
    {
        selectedLanguageIndex = languageIndex;

        // The popup text gets the chosen language's display name in place of {0}.
        uI_askPopup.Show(AskPopupType.changeLanguage, AskPopupManager.GetAskPopupMessage(AskPopupType.changeLanguage).text.Replace("{0}", languages[languageIndex]), ClickLanguageYesButton);
    }

    public void ClickLanguageYesButton()
    {
        // The choice is stored first, then the title scene is reloaded with the banner hidden.
        UserData.language = (Language)selectedLanguageIndex;

        // 타이틀씬 리로드
        AdsManager.instance.HideBanner();
        LoadingSceneManager.LoadScene( "TitleScene", false );
    }

    public void ClickGameInfoTap()
    {
        // 사용중이던 패널 인터렉션 가능한 상태로
        if (sound_panel.activeInHierarchy)
        {
            soundTap_button.interactable = true;
            sound_panel.SetActive(false);
        }
        else if (language_panel.activeInHierarchy)
        {
            languageTap_button.interactable = true;
            language_panel.SetActive(false);
        }

        gameInfoTap_button.interactable = false;
        gameInfo_panel.SetActive(true);

        // Same rotation as ClickSoundTap, with the game info tab as the one that ends in slot 2.
        if (gameInfoTapPoint == 0)
        {
            languageTapPoint = 0;
            StartCoroutine(MoveTapPosition(languageTap_button.transform, GetPosForPoint(1), GetPosForPoint(0), 0.25f));
            soundTapPoint = 1;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(2), GetPosForPoint(1), 0.25f));
            gameInfoTap_button.gameObject.SetActive(false);
            gameInfoTapPoint = 2;
            gameInfoTap_button.transform.localPosition = GetPosForPoint(2);
            Invoke("ActiveGameInfoTap", 0.25f);

            SetLeftTapTempImage(gameInfoTap_button.image.sprite, Vector2.left);
            SetRightTapTempImage(gameInfoTap_button.image.sprite, Vector2.left);
        }
        else if (gameInfoTapPoint == 1)
        {
            soundTapPoint = 1;
            StartCoroutine(MoveTapPosition(soundTap_button.transform, GetPosForPoint(0), GetPosForPoint(1), 0.25f));
            gameInfoTapPoint = 2;
            StartCoroutine(MoveTapPosition(gameInfoTap_button.transform, GetPosForPoint(1), GetPosForPoint(2), 0.25f));
            languageTap_button.gameObject.SetActive(false);
            languageTapPoint = 0;
            languageTap_button.transform.localPosition = GetPosForPoint(0);
            Invoke("ActiveLanguageTap", 0.25f);

            SetLeftTapTempImage(languageTap_button.image.sprite, Vector2.right);
            SetRightTapTempImage(languageTap_button.image.sprite, Vector2.right);
        }
    }

    public void ClickCreditButton()
    {
        // The banner is hidden while the credits panel is up; closing it shows an interstitial ad
        // and then the banner again.
        AdsManager.instance.HideBanner();
        credit_panel.gameObject.SetActive(true);
    }

    public void ClickCreditCloseButton()
    {
        credit_panel.gameObject.SetActive(false);

        AdsManager.instance.ShowInterstitialAd();
        AdsManager.instance.ShowBanner();
    }

    public void ClickPrivacyPolicyButton()
    {
        // Opens the privacy policy page with the system's URL handler.
        Application.OpenURL("http://studio.example/customer/privacy.asp");
    }

    public void ClickMoreGameButton()
    {
        Application.OpenURL("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public void ClickMailButton()
    {
        string email = "help@studio.example";
        string subject = "ESCAPE GAME : THE ROOMS";
        string body = string.Empty;

        // Builds a mailto link with a fixed subject and an empty body and hands it to the system's
        // mail handler.
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    public void ClickFacebookButton()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    private Vector3 GetPosForPoint(int point)
    {
        // Maps a slot to an x offset, 190 apart: slot 0 is -380, slot 1 is -190 and slot 2 is 0.
        return new Vector3(-380 + point * 190, 0, 0);
    }

    private void ActiveSoundTap()
    {
        soundTap_button.gameObject.SetActive(true);
    }

    private void ActiveGameInfoTap()
    {
        gameInfoTap_button.gameObject.SetActive(true);
    }

    private void ActiveLanguageTap()
    {
        languageTap_button.gameObject.SetActive(true);
    }

    private void SetLeftTapTempImage(Sprite sprite, Vector2 moveDir)
    {
        // A left move shrinks the sprite's fill from 1 to 0 while it slides from slot 0 out to x
        // -530; a right move grows it back in along the same path.
        leftTempTap_image.sprite = sprite;
        if (moveDir == Vector2.left)
        {
            StartCoroutine(LerpFillAmount(leftTempTap_image, 1, 0, 0.25f));
            StartCoroutine(MoveTapPosition(leftTempTap_image.transform, GetPosForPoint(0), new Vector3(-530, 0, 0), 0.25f));
        }
        else
        {
            StartCoroutine(LerpFillAmount(leftTempTap_image, 0, 1, 0.25f));
            StartCoroutine(MoveTapPosition(leftTempTap_image.transform, new Vector3(-530, 0, 0), GetPosForPoint(0), 0.25f));
        }
    }
    private void SetRightTapTempImage(Sprite sprite, Vector2 moveDir)
    {
        rightTempTap_image.sprite = sprite;
        // The right edge mirrors this between x 150 and slot 2, growing on a left move and
        // shrinking on a right one.
        if (moveDir == Vector2.left)
        {
            StartCoroutine(LerpFillAmount(rightTempTap_image, 0, 1, 0.25f));
            StartCoroutine(MoveTapPosition(rightTempTap_image.transform, new Vector3(150, 0, 0), GetPosForPoint(2), 0.25f));
        }
        else
        {
            StartCoroutine(LerpFillAmount(rightTempTap_image, 1, 0, 0.25f));
            StartCoroutine(MoveTapPosition(rightTempTap_image.transform, GetPosForPoint(2), new Vector3(150, 0, 0), 0.25f));
        }
    }

    private IEnumerator LerpFillAmount(Image image, int from, int to, float duration)
    {
        image.gameObject.SetActive(true);

        float elapsedTime = 0;

        // Mathf.Lerp clamps its factor to 1, so the last frame, where elapsedTime passes duration,
        // lands exactly on the end value. The image is then deactivated, so the temp images appear
        // only during a slide. A zero duration skips the loop and deactivates the image in the
        // same call.
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            image.fillAmount = Mathf.Lerp(from, to, (elapsedTime / duration));
            yield return null;
        }

        image.gameObject.SetActive(false);
    }

    private IEnumerator MoveTapPosition(Transform transform, Vector3 fromPos, Vector3 toPos, float duration)
    {
        float elapsedTime = 0;

        // Vector3.Lerp also clamps, so the tab ends exactly at toPos.
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(fromPos, toPos, (elapsedTime / duration));
            yield return null;
        }
    }
}
