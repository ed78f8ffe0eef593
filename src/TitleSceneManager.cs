/*
 * Title screen. Awake sets app-wide options, loads saved user, quest and popup data, requests an
 * ad, starts Play Games sign-in, and picks a background sprite for the saved language. Start then
 * hides the banner and, after 2.5 seconds, calls ClickToStart, which loads StageSelectScene.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TitleSceneManager : MonoBehaviour
{

    public Image m_ImageBg;
    public List<Sprite> m_ImageBgList = new List<Sprite>();


    private void Awake()
    {
        // Turns off all Unity logging for the rest of the session and stops the screen from
        // sleeping.
        Debug.unityLogger.logEnabled = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Only one touch is handled at a time.
        Input.multiTouchEnabled = false;

        // Saved data is loaded here, at the title screen, before the stage select scene reads it.
        UserData.LoadData();
        QuestManager.instance.LoadData();
        AskPopupManager.LoadData();

        AdsManager.instance.RequestAd();

        // Play Games 서비스 초기화, 로그인
        GPGSManager.InitializeGPGS();
        GPGSManager.LoginGPGS();

        // Sprite indices follow m_ImageBgList order: English 0, Japanese 1, both Chinese variants
        // 2, French 3, German 4, Spanish 5, Portuguese 6, Russian 7. A language with no branch
        // keeps the sprite set in the scene.
        if(UserData.language==Language.English)
        {
            m_ImageBg.sprite = m_ImageBgList[0];
        }
        else if(UserData.language == Language.Japanese)
        {
            m_ImageBg.sprite = m_ImageBgList[1];
        }
        else if (UserData.language == Language.Chinese_Traditional||UserData.language == Language.Chinese_Simplified)
        {
            m_ImageBg.sprite = m_ImageBgList[2];
        }
        else if (UserData.language == Language.French)
        {
            m_ImageBg.sprite = m_ImageBgList[3];
        }
        else if (UserData.language == Language.German)
        {
            m_ImageBg.sprite = m_ImageBgList[4];
        }
        else if (UserData.language == Language.Spanish)
        {
            m_ImageBg.sprite = m_ImageBgList[5];
        }
        else if (UserData.language == Language.Portuguese)
        {
            m_ImageBg.sprite = m_ImageBgList[6];
        }
        else if (UserData.language == Language.Russian)
        {
            m_ImageBg.sprite = m_ImageBgList[7];
        }
        else if (UserData.language == Language.English)
        {
            m_ImageBg.sprite = m_ImageBgList[8];
        }

    }

    private IEnumerator Start()
    {
        AdsManager.instance.HideBanner();
        yield return new WaitForSeconds(2.5f);
        ClickToStart();
    }

    public void ClickToStart()
    {
        LoadingSceneManager.LoadScene("StageSelectScene", true);
    }
}
