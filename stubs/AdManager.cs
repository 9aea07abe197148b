// Stand-in for the ad service's AdManager (not the service): it shows no ad and only logs each call.
using UnityEngine;

public class AdManager
{
    private static AdManager s_Instance;

    public static AdManager Instance()
    {
        if (s_Instance == null) s_Instance = new AdManager();
        return s_Instance;
    }

    public void LoadExpressBannerAd(int width, int height) { Debug.Log("AdManager: LoadExpressBannerAd " + width + "x" + height); }
    public void LoadFullScreenVideoAd() { Debug.Log("AdManager: LoadFullScreenVideoAd"); }
    public void ShowFullScreenVideoAd() { Debug.Log("AdManager: ShowFullScreenVideoAd"); }
    public void ShowExpressBannerAd() { Debug.Log("AdManager: ShowExpressBannerAd"); }
}
