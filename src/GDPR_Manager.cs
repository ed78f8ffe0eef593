using UnityEngine;
using UnityEngine.SceneManagement;

public class GDPR_Manager : MonoBehaviour
{
    public GameObject m_Popup;

    public void OnDestroy()
    {
        m_Popup = null;
    }

    void Awake()
    {
#if UNITY_IOS || UNITY_ANDROID || UNITY_EDITOR
        if (Application.systemLanguage == SystemLanguage.Korean ||
            Application.systemLanguage == SystemLanguage.Japanese ||
            Application.systemLanguage == SystemLanguage.Chinese ||
            Application.systemLanguage == SystemLanguage.ChineseSimplified ||
            Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            SceneManager.LoadScene("TitleScene");
        }
        else
        {
            string GDPR_Result = PlayerPrefs.GetString("GDPR");
            if (GDPR_Result.Equals(string.Empty))
            {
                m_Popup.SetActive(true);
            }
            else
            {
                SceneManager.LoadScene("TitleScene");
            }
        }
#endif
    }

    public void Set_Yes()
    {
        PlayerPrefs.SetString("GDPR", "YES");
        SceneManager.LoadScene("TitleScene");
    }

    public void Set_No()
    {
        PlayerPrefs.SetString("GDPR", "NO");
        SceneManager.LoadScene("TitleScene");
    }
}
