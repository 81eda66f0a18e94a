using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cash pack in the shop. Shop.FillInfos sets its key, price, icon and coins; a click buys it
/// with real money under key, and the purchase pays AddCoin plus the tempAddCoin bonus.
/// </summary>
public class BuyCashButton : ZallalinComponent
{
    public string key;
    public float price;
    public Image icon;
    public int AddCoin;
    // Limited-time bonus coins; hidden when 0.
    public int tempAddCoin;

    public Text priceText;
    public Text coinText;
    public Text tempCoinText;
    // The "hot" mark.
    public GameObject hotMark;

    /// <summary>
    /// Shows the price in dollars and the coins with thousands separators, e.g. "$1.99" and
    /// "50,000". The bonus shows as "+10,000", or is hidden when there is none.
    /// </summary>
    public void FillInfo()
    {
        priceText.text = "$" + price.ToString("f2");
        coinText.text = Coins.ToSeparatedNumber(AddCoin.ToString());

        tempCoinText.gameObject.SetActive(tempAddCoin > 0);
        tempCoinText.text = "+" + Coins.ToSeparatedNumber(tempAddCoin.ToString());
    }

    public void SetHotState(bool isHot)
    {
        hotMark.SetActive(isHot);
    }

    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }

    /// <summary>
    /// Purchase callback: credits the pack's coins and the bonus.
    /// </summary>
    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin + tempAddCoin;
        MasterAudio.PlaySound("Buy");
    }
}
