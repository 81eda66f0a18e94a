/*
 * Shows a rewarded Unity Ads video and runs the caller's action when it completes. OnEnable
 * publishes the component as the static instance, and Start initializes ads with the configured
 * id. ShowAdvertisement stores the callback, which OnVideoCompleted runs later.
 */
using System;
using UnityEngine;

public class VideoAdHandler : MonoBehaviour
{
    public static VideoAdHandler instance;
    private System.Action callBack;

    private void OnEnable()
    {
        // The most recently enabled component replaces any earlier instance.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        try
        {
			// Initialization is skipped if ads are already initialized or the id is empty, but the
			// log line below still prints.
			if (!UnityEngine.Advertisements.Advertisement.isInitialized && !string.IsNullOrEmpty(vg_interstitial.unityAdsid))
			{
				UnityEngine.Advertisements.Advertisement.Initialize(vg_interstitial.unityAdsid, false);
            }
            Debug.Log("Advertisement has been Initialize with (" + vg_interstitial.unityAdsid+","+vg_interstitial.unityAdPlatForm +") " + Time.time);
        }
        catch
        {
            Debug.LogError("Advertisement Initialize Error");
        }
    }

    public void ShowAdvertisement(System.Action cb)
    {
        // Only one callback is kept, so a second call before the video completes replaces the
        // first.
        callBack = cb;
		UnityAdsHelper.ShowAd(ZallalinSDK.rewardUnityVideoZoneId(), OnVideoCompleted);
		(FindObjectOfType(typeof(ShowAdOnLoad)) as ShowAdOnLoad).zoneID = ZallalinSDK.defaultUnityVideoZoneId();
    }

    private void OnVideoCompleted()
    {
        callBack.Invoke();
    }
}
