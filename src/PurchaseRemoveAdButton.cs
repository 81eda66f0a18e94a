/*
 * Sells a remove-ads item through ZallalinSDK and stays visible only while every ad type it
 * removes is still switched on. A click re-checks availability, logs, and bills purchaseId.
 * BuySucceeded logs success, runs the extra action and closes the selected ads. It then schedules
 * removeAdItemTipAction half a second later. FreashData reruns the visibility check.
 */
using UnityEngine;


using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;


public class PurchaseRemoveAdButton : ZallalinComponent {

    public string purchaseId;

    public bool removeInterstitailAd = true, removeBannerAd = true , removeHouseAd = true;

    public string analyticsKeyWord = string.Empty;

    public bool sendAnalyticsEvnet = true;

    public UnityEvent RemoveADAdditionAction = new UnityEvent(); 
    public UnityEvent removeAdItemTipAction = new UnityEvent();

    /// <summary>
    /// True means the tip has not run yet. ShowItemAniamtor clears it through the delayed call, so
    /// the tip runs once per component lifetime unless the unchecked method is used.
    /// </summary>
    bool showedItemTipAniamton = true;

	// Use this for initialization
	void Start () {
        CheckButtonState();
	}

    void CheckButtonState()
    {
        bool available = CheckAvailable();

        Debug.Log(gameObject.name + " -> CheckButtonState: " + available);

        gameObject.SetActive(available);
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void OnPurchaseClick()
    {
        // Billing is skipped once the ads this button removes are already off.
        if (CheckAvailable())
        {
            AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () => { AnalyticsEvent.LogItemClickEvent("Purchase Remove Ad", analyticsKeyWord); });

            ZallalinSDK.Instance().BillItem(this, purchaseId);
        }
    }

    public override void BuySucceeded()
    {
        AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () => { AnalyticsEvent.LogItemSuccessEvent("Purchase Remove Ad", analyticsKeyWord); });

        if(RemoveADAdditionAction != null)
        {
            RemoveADAdditionAction.Invoke();
        }

        CloseAds();
        ShowItemAniamtor();
    }

    public void ShowItemAniamtor()
    {
        if (!showedItemTipAniamton)
            return;

        ShowItemAniamtorWithoutCheck();

    }

    [ContextMenu("ShowItemAniamtorWithoutDelay")]
    public void ShowItemAniamtorWithoutCheck()
    {
        // The flag is cleared only when the delayed call fires, so two calls within that half
        // second both schedule the tip.
        DG.Tweening.DOVirtual.DelayedCall(0.5f, () => { ShowItemAniamtorWithoutDelay(); });
    }

    void ShowItemAniamtorWithoutDelay()
    {
        showedItemTipAniamton = false;

        if(removeAdItemTipAction !=null)
        {
            removeAdItemTipAction.Invoke();
        }
    }

    public override void FreashData()
    {
        CheckButtonState();
    }

    public bool CheckAvailable()
    {
        return CheckAvailable(removeInterstitailAd, removeBannerAd, removeHouseAd);
    }

    [ContextMenu("CloseAds")]
    public void CloseAds()
    {
        CloseAds(removeInterstitailAd, removeBannerAd, removeHouseAd);
    }

    /// <summary>
    /// Availability becomes false as soon as any selected ad type is already closed. With
    /// removeBannerAd true and the banner off, the result is false whatever the other flags say;
    /// with all three flags false, it is true.
    /// </summary>
    public static bool CheckAvailable(bool removeInterstitailAd, bool removeBannerAd, bool removeHouseAd)
    {
        bool available = true;

        if (available)
        {
            if (removeInterstitailAd && ZallalinSDK.Instance().isAdmobInterstitialOpen == false)
                available = false;
        }

        if (available)
        {
            if (removeBannerAd && ZallalinSDK.Instance().isAdmobBannerOpen == false)
                available = false;
        }

        if (available)
        {
            if (removeHouseAd && ZallalinSDK.Instance().isHouseadOpen == false)
                available = false;
        }

        return available;
    }

    public static void CloseAds(bool removeInterstitailAd, bool removeBannerAd, bool removeHouseAd)
    {
        if (removeInterstitailAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }

        if (removeBannerAd)
        {
            ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        }

        if (removeHouseAd)
        {
            ZallalinSDK.Instance().CloseHouseAdAllTheTime();
        }

        // The refresh runs even when no flag is set.
        ZallalinSDK.Instance().FreashZallalinComponents();
    }
}
