// Stand-in for the game's ad service (AdsManager): it shows no ad and prints each request, so a
// run shows when the game asks for one.
using UnityEngine;

public class AdsManager
{
    private static AdsManager _instance;

    public static AdsManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new AdsManager();
            return _instance;
        }
    }

    public void RequestAd()
    {
        Host.Print("ad: request");
    }

    public void ShowBanner()
    {
        Host.Print("ad: banner shown");
    }

    public void HideBanner()
    {
        Host.Print("ad: banner hidden");
    }

    public void ShowInterstitialAd()
    {
        Host.Print("ad: interstitial");
    }
}
