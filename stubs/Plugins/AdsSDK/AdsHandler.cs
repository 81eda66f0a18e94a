// Stand-in for the ad SDK (AdsHandler with its vg_ configuration and house-ad classes): no ad is shown; interstitial requests are recorded.
using System.Collections.Generic;
using UnityEngine;

public class AdsHandler : MonoBehaviour
{
    /// <summary>
    /// The network asked first: 1 AdMob, 2 Unity Ads, 3 own house ad.
    /// </summary>
    public static int Priority_Ad = 1;

    public static AdsHandler Instance;

    /// <summary>
    /// The priority in force at each interstitial request, in order.
    /// </summary>
    public static List<int> requests = new List<int>();

    void Awake()
    {
        Instance = this;
    }

    public void change_priority(int num)
    {
        Priority_Ad = num;
    }

    public void LoadAd()
    {
        requests.Add(Priority_Ad);
    }
}

/// <summary>
/// The SDK's ids and links; empty, as no account is set up.
/// </summary>
public static class vg_interstitial
{
    public static string admobAdsid = string.Empty;
    public static string unityAdsid = string.Empty;
    public static ZallalinSDK.UnityVideoAdPlatForm unityAdPlatForm = ZallalinSDK.UnityVideoAdPlatForm.Monetize;
    public static string GAndroidPushNotId = string.Empty;
    public static string GBundleId = string.Empty;
    public static string houseadslink = string.Empty;
}

/// <summary>
/// The SDK's own (house) interstitial: none is loaded unless a test sets TestAdReady.
/// </summary>
public static class vg_owninterstitial
{
    /// <summary>
    /// Test-facing: while set, a house ad counts as loaded.
    /// </summary>
    public static bool TestAdReady;

    /// <summary>
    /// Test-facing: the loaded house ad's image and store link.
    /// </summary>
    public static Sprite TestAdImage;
    public static string TestAdLink;

    public static bool IsReady()
    {
        return TestAdReady;
    }

    /// <summary>
    /// Hands over the loaded ad's image and link; with none loaded, the caller's own stay.
    /// </summary>
    public static void GetPreLoadInfo(ref Sprite image, ref string gameLink)
    {
        if (IsReady())
        {
            image = TestAdImage;
            gameLink = TestAdLink;
        }
    }
}
