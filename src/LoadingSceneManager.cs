using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes go through here. With the loading screen, the target is kept in a static field
/// while "LoadingScene" is shown, and this behaviour of that scene loads it on the next frame.
/// </summary>
public class LoadingSceneManager : MonoBehaviour
{
    // Set before a load that should show an interstitial ad in the loading scene.
    public static bool b_needShowInterstitialAd = false;

    private static string nextSceneName = string.Empty;

    public static string GetCurrentSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static void LoadScene(string sceneName, bool b_showLoading)
    {
        if (b_showLoading)
        {
            nextSceneName = sceneName;
            SceneManager.LoadScene("LoadingScene");
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }

    private IEnumerator Start()
    {
        if (b_needShowInterstitialAd)
        {
            b_needShowInterstitialAd = false;
            AdsManager.instance.ShowInterstitialAd();
        }

        // One frame of the loading screen; not timed, so a timeScale of 0 cannot hold it.
        yield return null;

        SceneManager.LoadScene(nextSceneName);
    }
}
