/*
 * Represents one paint, wheel or container entry in a garage list. LoadData binds a GDEItemData
 * and draws its locked or unlocked look. Clicking an unlocked item posts ChangeColor, ChangeWheel
 * or ChangeContainer with this button as sender, so the garage reads data from it. Clicking a
 * locked one opens a dialog whose callbacks are BuyYes for in-game money and WatchBuyOk, while
 * Purchar goes through the SDK and ends in BuySucceeded. Each unlock path sets isunlcok, redraws
 * the button unlocked and posts the change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemBuyButton : ZallalinComponent
{
    /// <summary>
    /// Chooses the notification and dialog text; anything other than wheel or paint is handled as
    /// container.
    /// </summary>
    public enum ItemType
    {
        wheel,
        paint,
        container
    }
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;
    public Text capacityValue;
    public GameDataEditor.GDEItemData data;
    public ItemType type;
    public Image[] selectedFrame;
    public Image[] unSelectFrame;
    /// <summary>
    /// Suffix appended to a container's capacity text.
    /// </summary>
    public string capacityHead = "T";

    void Start()
    {

    }

    /// <summary>
    /// The selected frames show exactly when the unselected frames hide.
    /// </summary>
    public void ToggleSelectFlag(bool isSelected)
    {
        for (int i = 0; i < selectedFrame.Length; i++)
        {
            selectedFrame[i].enabled = isSelected;
        }
        for (int i = 0; i < unSelectFrame.Length; i++)
        {
            unSelectFrame[i].enabled = !isSelected;
        }
    }

    public void LoadData(GameDataEditor.GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }
    }

    /// <summary>
    /// Second callback named in the OnClick dialog; it unlocks the item without charging money.
    /// </summary>
    void WatchBuyOk()
    {
        data.isunlcok = true;
        SetUnLock();
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");

        // Unlocked items apply at once; locked ones open the unlock dialog showing the price.
        if (data.isunlcok)
        {
            ChangeData();
        }
        else
        {
            if (type == ItemType.paint)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this paint?", data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
            else if (type == ItemType.wheel)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this tyre?", data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
            else
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this side Container?", data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
        }
    }

    public void Purchar()
    {
        ZallalinSDK.Instance().BillItem(this, data.purcharkey);
    }

    public override void BuySucceeded()
    {
        data.isunlcok = true;
        SetUnLock();
        ChangeData();

        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        InfoWindowsCtrl.Clear();
    }

    /// <summary>
    /// The garage reads data from this button as the notification sender.
    /// </summary>
    private void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        else if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeContainer");
        }
    }

    void BuyYes()
    {
        // Cash equal to the price is enough; a shortfall offers the shop instead.
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            SetUnLock();
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false);
        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }

    void SetLock()
    {
        // Multiplying a Color halves its alpha too, so alpha is reset to 1: paint (1, 0.4, 0.2, 1)
        // dims to (0.5, 0.2, 0.1, 1).
        Color c = (data.paintcolor) * 0.5f;
        if (type == ItemType.paint)
        {
            c.a = 1;
            paintColor.color = c;
        }
        else if (type == ItemType.wheel || type == ItemType.container)
        {
            c = Color.white * 0.5f;
            c.a = 1;
            // Wheels and containers show an icon from Resources "Icon/" at its native size.
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.SetNativeSize();
        }

        c = Color.white * 0.5f;
        c.a = 1;
        // Locked buttons are dimmed to half grey, show the lock and price, and hide the unselected
        // frames.
        button.color = c;
        carlock.gameObject.SetActive(true);
        needmoney.text = string.Empty + data.money;
        for (int i = 0; i < unSelectFrame.Length; i++)
        {
            unSelectFrame[i].enabled = false;
        }
        FreshCapacity();
    }

    void FreshCapacity()
    {
        if (type == ItemType.container)
        {
            // Container capacity is rounded to a whole number: 12.6 with "T" reads "13T".
            capacityValue.text = data.fullCapacity.ToString("f0") + capacityHead;
        }
        else
        {
            // Other types blank the text only if a capacity label is assigned.
            if (capacityValue != null)
            {
                capacityValue.text = string.Empty;
            }
        }
    }

    void SetUnLock()
    {
        paintColor.color = data.paintcolor;
        // Wheels and containers end up white so the icon's own colors show; paints take the item
        // color.
        if (type == ItemType.wheel || type == ItemType.container)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.SetNativeSize();
            paintColor.color = Color.white;
        }
        button.color = Color.white;
        carlock.gameObject.SetActive(false);
        for (int i = 0; i < unSelectFrame.Length; i++)
        {
            unSelectFrame[i].enabled = true;
        }
        FreshCapacity();
    }
}
