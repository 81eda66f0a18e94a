// Stand-in for the Unity Ads helper scripts: they ask the Advertisement stand-in for ads and report a finished video.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public static class UnityAdsHelper
{
    public static bool IsReady(string zoneId)
    {
        return Advertisement.IsReady(zoneId);
    }

    /// <summary>
    /// Shows the zone's ad; onFinished runs only when the video was watched to the end.
    /// </summary>
    public static void ShowAd(string zoneId, Action onFinished)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished && onFinished != null)
            {
                onFinished();
            }
        };
        Advertisement.Show(zoneId, options);
    }
}

/// <summary>
/// Shows the zone's ad when its scene starts, if one is ready.
/// </summary>
public class ShowAdOnLoad : MonoBehaviour
{
    public string zoneID = string.Empty;

    void Start()
    {
        if (UnityAdsHelper.IsReady(zoneID))
        {
            UnityAdsHelper.ShowAd(zoneID, null);
        }
    }
}
