// Stand-in for the AdMob Android plugin: logs banner requests and keeps whether a banner is up.
using UnityEngine;

public enum AdMobAndroidAd
{
    smartBanner,
}

public enum AdMobAdPlacement
{
    BottomCenter,
}

public static class AdMobAndroid
{
    /// <summary>
    /// True while a banner is up.
    /// </summary>
    public static bool m_bBannerShown;

    public static void createBanner(string kUnitId, AdMobAndroidAd kType, AdMobAdPlacement kPlacement)
    {
        Debug.Log("AdMobAndroid.createBanner: " + kUnitId + ", " + kType + ", " + kPlacement);
        m_bBannerShown = true;
    }

    public static void destroyBanner()
    {
        Debug.Log("AdMobAndroid.destroyBanner");
        m_bBannerShown = false;
    }
}
