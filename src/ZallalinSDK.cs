/*
 * Keeps one persistent object that fronts banner and interstitial ads, Unity video ads and in-app
 * purchases for the rest of the game. Awake removes any duplicate and keeps the survivor across
 * scene loads. It writes all three ad switches to off, hooks the Unibiller purchase and restore
 * events, and spawns the Unibill prefab when billing is not set up yet; Start repeats the ad
 * switch-off half a second later. Callers store a ZallalinComponent in messTarget before a
 * purchase or rewarded video, and the completion handlers notify it. Banner display depends on
 * isAdmobBannerOpen and on a list of lock objects that keep the banner hidden while any remain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZallalinSDK : MonoBehaviour
{
    /// <summary>
    /// Shared singleton slot, filled by Awake or lazily by Instance(); the static LockBanner and
    /// UnLockBanner do nothing while it is empty.
    /// </summary>
    static ZallalinSDK instance = null;
    /// <summary>
    /// Component that started the latest purchase or rewarded video; only it is told of success,
    /// and each new request overwrites it.
    /// </summary>
    ZallalinComponent messTarget;
    string messInfo;

    void Awake()
    {
        // A second copy, e.g. one placed in a later scene, is removed at once so the first
        // instance and its event hooks stay the only ones.
        if (instance != null && instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        
        
        // Each call writes 0 to its PlayerPrefs key and clears the field, so every launch starts
        // with all three ad kinds off, whatever was saved before.
        CloseAdMobeBannerAllTheTime();
        CloseAdMobeInterstitialAllTheTime();
        CloseHouseAdAllTheTime();

        InitBill();
        CheckRequireItems();
    }

    /// <summary>
    /// Names the object after the type, the same name Instance() uses for the Resources prefab it
    /// loads.
    /// </summary>
    public void Reset()
    {
        gameObject.name = typeof(ZallalinSDK).ToString();
    }

    /// <summary>
    /// Forwards the ad network priority to AdsHandler; a missing handler is logged as an error, and
    /// any exception is swallowed and logged with the current time.
    /// </summary>
    public void change_priority(int priority)
    {
        try
        {
            if (AdsHandler.Instance == null)
            {
                Debug.LogError("Ads Handler is Null!");
                return;
            }
            AdsHandler.Instance.change_priority(priority);
            Debug.Log("change_priority to :" + priority);
        }
        catch
        {
            Debug.Log("change_priority Exception" + Time.time);
        }
    }


    public enum UnityVideoAdPlatForm
    {
        Monetize,
        Advertise,
    }

    /// <summary>
    /// Advertise selects the zone-style ids; any other platform value, i.e. Monetize, selects the
    /// placement-style ids.
    /// </summary>
    public static string defaultUnityVideoZoneId()
    {
        return vg_interstitial.unityAdPlatForm == UnityVideoAdPlatForm.Advertise ? "defaultZone" : "video";
    }
    public static string rewardUnityVideoZoneId()
    {
        return vg_interstitial.unityAdPlatForm == UnityVideoAdPlatForm.Advertise ? "rewardedVideoZone" : "rewardedVideo";
    }


    #region 广告
    public bool alwayCloseAllAdsAfterPurchaseSuccess = true;
    public bool isAdmobBannerOpen = true;
    public bool isAdmobInterstitialOpen = true;
    public bool isHouseadOpen = true;
    string info = string.Empty;
    [SerializeField]
    List<GameObject> lockBannerItems = new List<GameObject>();
    /// <summary>
    /// Only read by the debug overlay; nothing shown here ever sets it.
    /// </summary>
    private bool isloadInterstitialSucceed = false;
    private int showDebugTime = 0;
    private bool showDebug;
    public AdmobAd.TagForChildrenDirectedTreatment tagForChildren;
    /// <summary>
    /// Records whether the game last asked for a visible banner: set by LoadBannerAd (when not
    /// hidden) and RepositionBannerAd, cleared by HideBannerAd and DestroyBannerAd, read by
    /// UnLockBanner to decide on reshowing.
    /// </summary>
    private static bool isBannerWantShowNow = false;

    void Start()
    {
        // Runs the same switch-off as Awake again after half a second.
        Invoke("CheckAdState", 0.5f);
    }
    void CheckAdState()
    {
        CloseAdMobeBannerAllTheTime();
        CloseAdMobeInterstitialAllTheTime();
        CloseHouseAdAllTheTime();
    }
    void Update()
    {

        // Hidden debug gesture: each click inside the 100x100 pixel bottom-left corner adds one,
        // any click elsewhere resets the count; the 31st corner click in a row turns the overlay
        // on, and nothing turns it off again.
        if (Input.GetMouseButtonDown(0))
        {

            if (Input.mousePosition.x < 100 && Input.mousePosition.y < 100)
            {
                showDebugTime++;
                if (showDebugTime > 30)
                {
                    showDebug = true;
                }
            }
            else
            {
                showDebugTime = 0;
            }
        }
    }



    /// <summary>
    /// Lets Instance() create an object only once; once a lookup or creation has happened it stays
    /// false, so after the instance is destroyed Instance() returns null rather than building
    /// another.
    /// </summary>
    private static bool firstInit = true;


    void OnFocusChanged(bool focus)
    {
    }



    void InitAd()
    {
        // A missing key falls back to the current field value; any non-zero stored value counts as
        // open.
        this.isAdmobBannerOpen = UnityEngine.PlayerPrefs.GetInt("IsZallalinSDKBannerOpen", this.isAdmobBannerOpen ? 1 : 0) == 0 ? false : true;
        this.isAdmobInterstitialOpen = UnityEngine.PlayerPrefs.GetInt("IsZallalinSDKInterstitialOpen", this.isAdmobInterstitialOpen ? 1 : 0) == 0 ? false : true;
        this.isHouseadOpen = UnityEngine.PlayerPrefs.GetInt("IsZallalinSDKHouseAdOpen", this.isHouseadOpen ? 1 : 0) == 0 ? false : true;
    }

    void OnReceiveAdInterstitial()
    {

    }

    void OnFailedToReceiveAdInterstitial(string err)
    {

    }

    void OnDismissScreenInterstitial()
    {

    }


    void OnGUI()
    {

        if (showDebug)
            GUI.TextArea(new Rect(10, 10, 200, 200), info + "-isload" + isloadInterstitialSucceed.ToString());

    }

    /// <summary>
    /// Each Open/Close pair below stores its switch as 1 or 0 under its own PlayerPrefs key and
    /// updates the field; Awake and CheckAdState call only the Close variants.
    /// </summary>
    public void CloseAdMobeBannerAllTheTime()
    {
        UnityEngine.PlayerPrefs.SetInt("IsZallalinSDKBannerOpen", 0);
        UnityEngine.Debug.Log(this.GetType().ToString() + " - CloseAdMobeBannerAllTheTime() Fired");
        this.isAdmobBannerOpen = false;
    }
    public void OpenAdMobeBannerAllTheTime()
    {
        UnityEngine.PlayerPrefs.SetInt("IsZallalinSDKBannerOpen", 1);
        UnityEngine.Debug.Log(this.GetType().ToString() + " - OpenAdMobeBannerAllTheTime() Fired");
        this.isAdmobBannerOpen = true;
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        UnityEngine.PlayerPrefs.SetInt("IsZallalinSDKInterstitialOpen", 0);
        UnityEngine.Debug.Log(this.GetType().ToString() + " - CloseAdMobeInterstitialAllTheTime() Fired");
        this.isAdmobInterstitialOpen = false;
    }
    public void OpenAdMobeInterstitialAllTheTime()
    {
        UnityEngine.PlayerPrefs.SetInt("IsZallalinSDKInterstitialOpen", 1);
        UnityEngine.Debug.Log(this.GetType().ToString() + " - OpenAdMobeInterstitialAllTheTime() Fired");
        this.isAdmobInterstitialOpen = true;
    }

    public void CloseHouseAdAllTheTime()
    {
        UnityEngine.PlayerPrefs.SetInt("IsZallalinSDKHouseAdOpen", 0);
        UnityEngine.Debug.Log(this.GetType().ToString() + " - CloseHouseAdAllTheTime() Fired");
        this.isHouseadOpen = false;
    }
    public void OpenHouseAdAllTheTime()
    {
        UnityEngine.PlayerPrefs.SetInt("IsZallalinSDKHouseAdOpen", 1);
        UnityEngine.Debug.Log(this.GetType().ToString() + " - OpenHouseAdAllTheTime() Fired");
        this.isHouseadOpen = true;
    }


    /// <summary>
    /// Asks every active ZallalinComponent to refresh itself, e.g. after a switch changes;
    /// FindObjectsOfType skips inactive objects, so those are not refreshed.
    /// </summary>
    public void FreashZallalinComponents()
    {
        ZallalinComponent[] target = FindObjectsOfType<ZallalinComponent>();
        foreach (var zallalin in target)
        {
            zallalin.FreashData();
        }
    }

    public void ShowInterstisialAdmob(string id = null)
    {
        // Conflicting objects are hidden before the open check, so they are hidden even when
        // interstitials are switched off.
        InterstitialAdConflictObjects.HideAllConflictObjects();
        Debug.Log(string.Format("ShowInterstisialAdmob : {0} , Priority_Ad( 1 Admob , 2 UnityAds , 3 Own Ad): {1} --> Time : {2}",
            this.isAdmobInterstitialOpen, AdsHandler.Priority_Ad, Time.time));
        if (this.isAdmobInterstitialOpen)
        {
            try
            {
                if (AdsHandler.Instance != null)
                    AdsHandler.Instance.LoadAd();

            }
            catch
            {
                Debug.Log("Show Interstisial Error");
            }
        }
    }

    public void LoadBannerAd(AdmobAd.BannerAdType adType, AdmobAd.AdLayout layout, bool hide = false)
    {
        UnityEngine.Debug.Log(string.Format("LoadBannerAd : {0} --> Hide : {1} --> Time :{2}",
            this.isAdmobBannerOpen, hide, Time.time));
        if (this.isAdmobBannerOpen)
        {
            try
            {
                // A visible request is recorded even when a lock then forces it hidden, so
                // UnLockBanner can show it later. Example: two locks present, LoadBannerAd with
                // hide false loads hidden; after both UnLockBanner calls the banner appears.
                if (!hide)
                {
                    isBannerWantShowNow = true;
                }
                if (!hide)
                {
                    hide = CheckIsLockBanner();
                }
                AdmobAd.Instance().LoadBannerAd(adType, layout, hide, tagForChildren);


            }
            catch
            {
                UnityEngine.Debug.Log("Load Banner Error");
            }
        }
    }

    public void ShowBannerAd()
    {

    }


    public void RepositionBannerAd(AdmobAd.AdLayout layout)
    {
        UnityEngine.Debug.Log("RepositionBannerAd : " + this.isAdmobBannerOpen + "--> Time :" + Time.time);
        if (this.isAdmobBannerOpen)
        {
            isBannerWantShowNow = true;
            try
            {
                AdmobAd.Instance().RepositionBannerAd(layout);


            }

            catch
            {
                UnityEngine.Debug.Log("RepositionBannerAd Error");
            }
        }
    }

    public void HideBannerAd()
    {
        Debug.Log("HideBannerAd : --> Time :" + Time.time);
        isBannerWantShowNow = false;
        try
        {
            AdmobAd.Instance().HideBannerAd();


        }

        catch
        {
            UnityEngine.Debug.Log("Hide Banner Error");
        }
    }

    public void DestroyBannerAd()
    {
        Debug.Log("DestroyBannerAd : --> Time :" + Time.time);
        isBannerWantShowNow = false;
        try
        {
            AdmobAd.Instance().DestroyBannerAd();
        }
        catch
        {
            UnityEngine.Debug.Log("Destroy Banner Error");
        }
    }

    #region 广告方法
    /// <summary>
    /// Looks for an existing instance in the scene first; only on the first miss does it build one,
    /// from a Resources prefab named after the type if one exists, otherwise on a new empty
    /// GameObject.
    /// </summary>
    public static ZallalinSDK Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<ZallalinSDK>();
            if (instance != null)
            {
                firstInit = false;
            }
        }
        if (instance == null && firstInit == true)
        {
            firstInit = false;
            ZallalinSDK src = Resources.Load<ZallalinSDK>(typeof(ZallalinSDK).ToString());
            if (src != null)
            {
                instance = Instantiate<ZallalinSDK>(src);
            }
            else
            {
                GameObject sdkObject = new GameObject();
                sdkObject.AddComponent<ZallalinSDK>();
                instance = sdkObject.GetComponent<ZallalinSDK>();
            }
            instance.name = "ZallalinSDK";
            return instance;
        }
        return instance;
    }
    #endregion

    #region ads锁定banner
    //this method use for lock & unlock ads banner
    bool CheckIsLockBanner()
    {
        // Destroyed lock objects compare equal to null in Unity, so they are pruned first and
        // cannot keep the banner locked.
        bool locked = false;
        ClearNullLockBannerItems();
        if (lockBannerItems.Count > 0)
        {
            locked = true;
        }
        return locked;
    }

    void ClearNullLockBannerItems()
    {
        for (int i = 0; i < lockBannerItems.Count; i++)
        {
            if (lockBannerItems[i] == null)
            {
                lockBannerItems.RemoveAt(i);
                // Stepping back rechecks the element that slid into the removed slot.
                i--;
            }
        }
    }

    public static void LockBanner(GameObject item)
    {
        if (instance == null)
        {
            return;
        }
        // A repeated lock for the same object is ignored, so a single UnLockBanner undoes it; a
        // new lock hides the banner at once.
        if (!Instance().lockBannerItems.Contains(item))
        {
            AdmobAd.Instance().HideBannerAd();
            Instance().lockBannerItems.Add(item);
        }
    }

    public static void UnLockBanner(GameObject item)
    {
        if (instance == null)
        {
            return;
        }
        if (Instance().lockBannerItems.Contains(item))
        {
            Instance().lockBannerItems.Remove(item);
            // Only removing the last lock shows the banner again, and only if a visible banner was
            // last requested.
            if (isBannerWantShowNow == true && Instance().lockBannerItems.Count == 0)
            {
                AdmobAd.Instance().ShowBannerAd();
            }
        }
    }
    #endregion


    #endregion
    #region Purchase Method

    public void BillItem(ZallalinComponent target, string id)
    {
        // Must be set before the purchase starts, because OnBuy notifies whatever messTarget holds
        // when the purchase completes.
        messTarget = target;
        Unibiller.initiatePurchase(id, string.Empty);
    }
    bool _canRestore;
    public bool canRestoreFlag
    {
        get { return _canRestore; }
        // Writes PlayerPrefs only when the value actually changes.
        private set
        {
            if (_canRestore != value)
            {
                _canRestore = value;

                PlayerPrefs.SetInt("CanRestorePurchaseItem", _canRestore ? 1 : 0);
            }
        }
    }

    public void InitCanRestoreFlag()
    {
        // Loads the stored value straight into the field, bypassing the setter, so nothing is
        // written back.
        _canRestore = UnityEngine.PlayerPrefs.GetInt("CanRestorePurchaseItem", 0) == 1 ? true : false;
    }

    /// <summary>
    /// Succeeds only after a successful restore has set the flag, and only for a known
    /// non-consumable with at least one recorded purchase; then restoreAction, if given, receives
    /// the id. Consumables and unknown ids return false.
    /// </summary>
    public bool CheckRestoreItem(string id, System.Action<string> restoreAction = null)
    {
        bool isSuccess = false;
        if (_canRestore)
        {
            var item = Unibiller.GetPurchasableItemById(id);
            if (item != null && item.PurchaseType == PurchaseType.NonConsumable)
            {
                int count = Unibiller.GetPurchaseCount(item);
                if (count > 0)
                {
                    isSuccess = true;
                }
            }
        }
        if (isSuccess && restoreAction != null)
        {
            restoreAction(id);
        }

        return isSuccess;

    }

    public void RestoreTransactions()
    {
        Unibiller.restoreTransactions();
    }

    public void onTransactionsRestoredEvent(bool result)
    {
        // A failed restore leaves the flag as it was, so an earlier success still counts.
        if (result)
        {
            canRestoreFlag = result;
            MessageBox.ShowTip("Restore Purchase success!", "OK", null);
            Debug.Log("Can Be Restore items");
        }
        else
        {
            Debug.Log("Restore Transactions Fail");
        }
    }
    public bool IsDefaultUnityVideoAdReady()
    {
        // The video handler is created on demand before asking whether the zone has an ad ready.
        InitUnityVideoAd();
        return UnityAdsHelper.IsReady(defaultUnityVideoZoneId());
    }
    public bool IsRewardUnityVideoAdReady()
    {
        InitUnityVideoAd();
        return UnityAdsHelper.IsReady(rewardUnityVideoZoneId());
    }
    public void WatchRewardUnityVideoAd(ZallalinComponent target)
    {
        messTarget = target;
        InitUnityVideoAd();
        // The completion callback reaches messTarget, so a new request before completion redirects
        // the reward to the newer requester.
        VideoAdHandler.instance.ShowAdvertisement(WatchRewardUnityVideoAdComplete);
    }

    void InitUnityVideoAd()
    {
        if (VideoAdHandler.instance == null)
        {
            try
            {
                VideoAdHandler.instance = new GameObject("VideoAdHandler").AddComponent<VideoAdHandler>();
                DontDestroyOnLoad(VideoAdHandler.instance.gameObject);
                VideoAdHandler.instance.transform.parent = transform;
            }
            catch
            {
                Debug.Log("InitUnityVideoAd : Error");
            }
        }
    }

    public void WatchRewardUnityVideoAdComplete()
    {
        // messTarget is notified only while it is still among the active components, so a
        // destroyed or deactivated requester gets nothing.
        var target = FindObjectsOfType<ZallalinComponent>();
        foreach (var zallalin in target)
        {
            if (zallalin == messTarget)
            {
                messTarget.OnUnityVideoAdCompleted();
            }
        }
    }

    public void CheckRequireItems()
    {
        var unibillCount = FindObjectOfType<UnibillDemo>();
        // The Unibill prefab is spawned only when billing is not initialised and no UnibillDemo
        // exists, which avoids duplicates.
        if (!Unibiller.Initialised && unibillCount == null)
        {
            Instantiate(Resources.Load("Unibill"));
        }
    }

    /// <summary>
    /// Sums GetPurchaseCount over every purchasable item and logs the total above a per-item
    /// breakdown; e.g. counts 1 and 2 return 3.
    /// </summary>
    public int TotalPurchaseCount()
    {
        PurchasableItem[] items = Unibiller.AllPurchasableItems;
        int totalCount = 0;
        int count = 0;
        string log = string.Empty;
        for (int i = 0; i < items.Length; i++)
        {
            count = Unibiller.GetPurchaseCount(items[i]);
            totalCount += count;
            log += "id : " + items[i].Id + ", Count : " + count + " \n";
        }
        log = "Total Purchase Count : " + totalCount + "\n" + log;
        Debug.Log(log);
        return totalCount;

    }
    #endregion
    void InitBill()
    {
        // The purchased item is ignored; every completed purchase runs OnBuy, which relies on
        // messTarget.
        Unibiller.onPurchaseComplete += item => OnBuy();
        Unibiller.onTransactionsRestored += onTransactionsRestoredEvent;
    }
    void InitGoogleAnalytics()
    {
    }

    public void OnBuy()
    {
        // Reapplies the switch-off of all ad kinds before notifying the buyer.
        CheckAdState();
        var target = FindObjectsOfType<ZallalinComponent>();
        foreach (var zallalin in target)
        {
            if (zallalin == messTarget)
            {
                messTarget.BuySucceeded();
            }
        }
    }
}
