/*
 * Controls one AdMob banner through ZallalinSDK, sharing its state in static fields so every
 * instance, in any scene, sees the same banner. Start waits two seconds only before the first
 * load, then LoadBannerAd either requests a new banner or reuses the ready one. AdmobAdAgent
 * callbacks set the shared ready flag, and the more-games panel hides the banner while it is open
 * and restores it when it closes. FreashData keeps the banner in line with the SDK's open switch.
 */
using System.Collections;
using ExtensityMethodLibrary;
using UnityEngine;

public class ZallalinAdMobBanner : ZallalinComponent
{
    /// <summary>
    /// These statics describe the single banner that was last requested, not any one instance.
    /// </summary>
    private static bool hasInitAdmob = false;
    private static AdmobAd.BannerAdType preSizeType;
    private static AdmobAd.AdLayout preLayoutType;
    private static bool bannerAdReadyFlag;

    public AdmobAd.BannerAdType bannerType;

    public AdmobAd.AdLayout adLayoutPosition;

    private bool isbanneron;

    public bool moreGamesHasShowFlag = false;

    private bool quitFlag;

    public static bool IsAdmobBannerReady()
    {
        return IsAdmobBannerReady(preSizeType);
    }

    /// <summary>
    /// Reports ready only if the last request used the same size, so a banner of another size never
    /// counts as loaded.
    /// </summary>
    public static bool IsAdmobBannerReady(AdmobAd.BannerAdType targetType)
    {
        if (preSizeType == targetType)
            return bannerAdReadyFlag;
        return false;
    }
    private void OnEnable()
    {
        AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        WelbeVel.Common.Singleton<WelbeVel.MoreGames.MoreGamesManager>.GetInstance().ShowEventHandler.AddListener(OnMoreGamesShow);
        WelbeVel.Common.Singleton<WelbeVel.MoreGames.MoreGamesManager>.GetInstance().CloseEventHandler.AddListener(OnMoreGamesHide);
    }

    private void OnDisable()
    {
        Debug.Log(gameObject.name + "--> On Disable Quit Flag : " + quitFlag);
        AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        // While quitting, the more-games manager is not touched again, and CloseBanner skips its
        // work too.
        if (Application.isPlaying && !quitFlag)
        {
            WelbeVel.Common.Singleton<WelbeVel.MoreGames.MoreGamesManager>.GetInstance().ShowEventHandler.RemoveListener(OnMoreGamesShow);
            WelbeVel.Common.Singleton<WelbeVel.MoreGames.MoreGamesManager>.GetInstance().CloseEventHandler.RemoveListener(OnMoreGamesHide);
        }
        if (isbanneron)
            CloseBanner();
    }


	private IEnumerator Start ()
	{
        float delayTime = 0;
        if (!hasInitAdmob)
            delayTime = 2;
        yield return new WaitForSeconds(delayTime);

        LoadBannerAd();

        yield return null;
	}

    public void LoadBannerAd()
    {
        // A new request is needed on first use, when the size changes, or when the last banner
        // failed or has not loaded yet; the ready flag is cleared until OnReceiveAd sets it again.
        if (!hasInitAdmob || preSizeType != bannerType || !bannerAdReadyFlag)
        {
            preSizeType = bannerType;
            preLayoutType = adLayoutPosition;
            hasInitAdmob = true;
            bannerAdReadyFlag = false;
            // The third argument carries the more-games state, so a banner requested while that
            // panel is open is handled the same way as in CloseBanner.
            ZallalinSDK.Instance().LoadBannerAd(bannerType, adLayoutPosition, moreGamesHasShowFlag);
        }
        else
        {
            preLayoutType = adLayoutPosition;
            ZallalinSDK.Instance().RepositionBannerAd(adLayoutPosition);
            // A banner that is already loaded is moved to this instance's position and shown,
            // unless the more-games panel is open.
            if(!moreGamesHasShowFlag)
                ZallalinSDK.Instance().ShowBannerAd();
        }
        isbanneron = true;
    }

    public void CloseBanner()
    {
        if(Application.isPlaying && !quitFlag)
        {
            isbanneron = false;
            // A loaded banner is only hidden so it can be shown again later; one that is not
            // loaded is destroyed and requested again, passing true as the third argument.
            if (bannerAdReadyFlag)
            {
                ZallalinSDK.Instance().HideBannerAd();
            }
            else
            {
                ZallalinSDK.Instance().DestroyBannerAd();
                ZallalinSDK.Instance().LoadBannerAd(bannerType,adLayoutPosition,true);
            }
        }
        
    }

    public void OnApplicationQuit()
    {
        quitFlag = true;
        Debug.Log(gameObject.name + "--> OnApplicationQuit : " + quitFlag); 
    }

    void Update()
    {
    }

    public override void FreashData()
    {
        // The SDK's isAdmobBannerOpen decides the state: open loads a banner if this instance has
        // none on, closed closes it.
        if (ZallalinSDK.Instance().isAdmobBannerOpen)
        {
            if (!isbanneron)
                LoadBannerAd();
        }
        else
        {
            CloseBanner();
        }
    }

    #region Admob Banner callback
    /// <summary>
    /// 广告请求成功 回调函数
    /// </summary>
    private void OnReceiveAd()
    {
        Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.  -- " + Time.time);
        // This flag is static, so one received ad marks the banner ready for every instance.
        bannerAdReadyFlag = true;
    }

    /// <summary>
    /// 广告请求失败 回调函数
    /// </summary>
    /// <param name="err">Err.</param>
    private void OnFailedToReceiveAd(string err)
    {
        bannerAdReadyFlag = false;
        Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err + " -- " + Time.time);
    }

    
    

    private void OnMoreGamesShow()
    {
        moreGamesHasShowFlag = true;
        CloseBanner();
    }

    private void OnMoreGamesHide()
    {
        moreGamesHasShowFlag = false;
        // The banner comes back only if it is loaded; otherwise nothing is shown until the next
        // load.
        if (bannerAdReadyFlag)
        {
            LoadBannerAd();
        }
    }
    #endregion

}
