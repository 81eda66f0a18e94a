/*
 * Bills purchaseId through the SDK and handles success. It shows a message, closes interstitial
 * ads when removeAds is set and, when the SDK reports exactly one purchase in total, runs
 * firstPurchaseReward and refreshes the FirstPurchaseRewardButton states.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PurchaseTargetItem : ZallalinComponent
{
	public string purchaseId = string.Empty;
	public bool removeAds = true;
    public Text testInfoText;
    public UnityEvent firstPurchaseReward=new UnityEvent();
	public void OnPurchase()
	{
		ZallalinSDK.Instance().BillItem(this, purchaseId);
	}

	public override void BuySucceeded()
	{
        string msg = this.gameObject.name + "-> purchased _> Removead : " + removeAds;
        if (testInfoText != null) {
            testInfoText.text = msg;
        }
        if(removeAds)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
		Debug.Log(msg);
        if (ZallalinSDK.Instance().TotalPurchaseCount()==1)
        {
            if(firstPurchaseReward!=null)
            {
                firstPurchaseReward.Invoke();
            }
            FirstPurchaseRewardButton.CheckAllButtonState();
        }
	}
}
