/*
 * ClickBuy requests billing for key, passing this component; BuySucceeded adds AddCoin to the
 * user's money, optionally stops interstitial ads, and hides the panel.
 */
using UnityEngine;


public class SpecialOffer : ZallalinComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd;

    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if(removeAd)
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        UITween.HideTween("SpecialPanel");
    }
  
}
