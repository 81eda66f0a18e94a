/*
 * Initializes AdMob with its unit id on every enable, then decides whether to load an ad. It
 * applies a random chance, then an optional per-key skip schedule stored in PlayerPrefs, then the
 * SDK's on/off flag for that ad type. isbanneron records banners this component loaded, so
 * OnDestroy and FreashData can destroy or reload them.
 */
using UnityEngine;

public class ZallalinAdMob : ZallalinComponent {
    public enum AdType
    {
        Banner,
        Interstitial

    }

    public string AdMobId = "YOUR_ADMOB_AD_UNIT_ID";
    public AdType adType = AdType.Interstitial;
    public TextAnchor bannerType = TextAnchor.UpperCenter;

    /// <summary>
    /// Compared with Random.Range(0, 1), which includes both ends: 1 always passes, and 0 passes
    /// only on an exact zero roll.
    /// </summary>
    [Header("按概率出现:")]
    public float showChangce = 1f;

    /// <summary>
    /// Each entry is how many enables to skip before one ad shows. The index moves forward after
    /// each show and stays on the last entry once reached.
    /// </summary>
    [Header("按次数率出现:")]
    public int[] showCount; 

    [Header("数据保存的key:")]
    public string saveKey = "Ad";

	// Use this for initialization
	void OnEnable () {
        
        AdmobAd.Instance().Init(AdMobId);
        
        if (Random.Range(0f, 1f) <= showChangce)
        { }
        else
            return;

        if (showCount.Length > 0)
        {
            // The keys combine AdMobId and saveKey, so components sharing both also share one
            // schedule.
            int times = PlayerPrefs.GetInt(AdMobId + saveKey + "Timse", 0);
            int index = PlayerPrefs.GetInt(AdMobId + saveKey + "Index", 0);

            // Trace with {2,3}: enables 1 and 2 raise times to 1 and 2 and return. Enable 3 resets
            // times, moves the index to 1 and shows. After that, every fourth enable shows.
            if (times >= showCount[index])
            {
                PlayerPrefs.SetInt(AdMobId + saveKey + "Timse", 0);

                if (showCount.Length > index + 1)
                    PlayerPrefs.SetInt(AdMobId + saveKey + "Index", index+1);
            }
            else
            {
                times++;
                PlayerPrefs.SetInt(AdMobId + saveKey + "Timse", times);

                return;
            }
        }

        Debug.Log("ShowAd");
        // The chance and schedule are used up even when the SDK flag is off and nothing loads.
        if (adType == AdType.Interstitial && ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            AdmobAd.Instance().LoadInterstitialAd();
        }

        if (adType == AdType.Banner && ZallalinSDK.Instance().isAdmobBannerOpen)
        {
            Debug.Log("show");
            isbanneron = true;
            AdmobAd.Instance().LoadBannerAd(new Vector2(300, 250), AdmobAd.AdLayout.BOTTOM_CENTER);
        }
	}

    bool isbanneron = false;

    void OnDestroy()
    {
        // Only a banner this component loaded is destroyed here.
        if (isbanneron)
            AdmobAd.Instance().DestroyBannerAd();
        isbanneron = false;
    }
	
	// Update is called once per frame
	void Update () {
	}

    public override void FreashData()
    {

        // Only banners react to refreshes. When the flag is off, DestroyBannerAd is called whether
        // or not isbanneron was set.
        if (adType == AdType.Banner)
        {
            if (ZallalinSDK.Instance().isAdmobBannerOpen)
            {

                if (isbanneron == false)
                {
                    isbanneron = true;
                    AdmobAd.Instance().LoadBannerAd(new Vector2(300, 250), AdmobAd.AdLayout.BOTTOM_CENTER);
                }
            }
            else
            {
                AdmobAd.Instance().DestroyBannerAd();
                isbanneron = false;
            }
            
        }
    }
}
