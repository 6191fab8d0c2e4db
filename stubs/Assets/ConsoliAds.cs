// Stand-in for the ConsoliAds ad service (ConsoliAds, Constants): a plain stand-in that prints each request and shows nothing.
using UnityEngine;

public static class Constants
{
    public enum bannerPositions
    {
        TOP_CENTER,
        BOTTOM_CENTER
    }

    public enum interstitialPlacements
    {
        LEVEL_START,
        LEVEL_COMPLETE
    }
}

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowBanner(Constants.bannerPositions position)
    {
        print("ConsoliAds: ShowBanner " + position);
    }

    public void HideBanner()
    {
        print("ConsoliAds: HideBanner");
    }

    public void ShowInterstitial(int sceneIndex)
    {
        print("ConsoliAds: ShowInterstitial " + sceneIndex);
    }

    public void ShowInterstitial(Constants.interstitialPlacements placement)
    {
        print("ConsoliAds: ShowInterstitial " + placement);
    }
}
