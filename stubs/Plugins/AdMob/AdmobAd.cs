// Stand-in for the AdMob plug-in: no ad is shown; requests are recorded and answered "no ad" unless a test sets TestAdReady.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd
{
    public enum BannerAdType
    {
        BANNER,
        MEDIUM_RECTANGLE,
        FULL_BANNER,
        LEADERBOARD,
        SMART_BANNER
    }

    public enum AdLayout
    {
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,
        MIDDLE_LEFT,
        MIDDLE_CENTER,
        MIDDLE_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT
    }

    public enum TagForChildrenDirectedTreatment
    {
        UNSPECIFIED,
        YES,
        NO
    }

    /// <summary>
    /// Test-facing: while set, banner requests are answered with an ad.
    /// </summary>
    public static bool TestAdReady;

    private static AdmobAd instance;

    /// <summary>
    /// Every call made, in order, e.g. "LoadBannerAd BANNER BOTTOM_CENTER hide:False".
    /// </summary>
    public readonly List<string> calls = new List<string>();

    public static AdmobAd Instance()
    {
        if (instance == null)
        {
            instance = new AdmobAd();
        }
        return instance;
    }

    public void Init(string adUnitId)
    {
        calls.Add("Init " + adUnitId);
    }

    public void LoadBannerAd(BannerAdType adType, AdLayout layout, bool hide, TagForChildrenDirectedTreatment tagForChildren)
    {
        calls.Add("LoadBannerAd " + adType + " " + layout + " hide:" + hide);
        AnswerRequest();
    }

    public void LoadBannerAd(Vector2 size, AdLayout layout)
    {
        calls.Add("LoadBannerAd " + size.x + "x" + size.y + " " + layout);
        AnswerRequest();
    }

    public void RepositionBannerAd(AdLayout layout)
    {
        calls.Add("RepositionBannerAd " + layout);
    }

    public void ShowBannerAd()
    {
        calls.Add("ShowBannerAd");
    }

    public void HideBannerAd()
    {
        calls.Add("HideBannerAd");
    }

    public void DestroyBannerAd()
    {
        calls.Add("DestroyBannerAd");
    }

    public void LoadInterstitialAd()
    {
        calls.Add("LoadInterstitialAd");
    }

    private void AnswerRequest()
    {
        if (TestAdReady)
        {
            if (AdmobAdAgent.OnReceiveAd != null)
            {
                AdmobAdAgent.OnReceiveAd();
            }
        }
        else if (AdmobAdAgent.OnFailedToReceiveAd != null)
        {
            AdmobAdAgent.OnFailedToReceiveAd("No ad to show");
        }
    }
}

/// <summary>
/// The banner callbacks; plain delegates, so the plug-in (or a test) raises them.
/// </summary>
public static class AdmobAdAgent
{
    public static Action OnReceiveAd;
    public static Action<string> OnFailedToReceiveAd;
}
