/*
 * Checks the real-money purchases, restore, the first-purchase reward, the special-offer timer and
 * the video-ad buttons. Unibiller.TestPayNextPurchase is set just before each purchase that should
 * be paid, and the tests without it expect no coins, unlocks or purchase count to change.
 * BuildPurchases assembles a cover with the free-mode buy button, a special-offer slot, a dustbin
 * unlock and two remove-ad buttons, and keeps the parts in fields. Advertisement.TestAdReady,
 * false from GarageTest, chooses between the no-ad path and the watched-video path, and shownZones
 * counts the ads shown.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenmerexGames.Rateme;

public class PurchaseTests : GarageTest
{
    /// <summary>
    /// These are set inside the Build closure in BuildPurchases. unlockedDustbin stays null until
    /// the dustbin's callBack hands over the unlocked item.
    /// </summary>
    Cover cover;
    SpecialOfferLoader loader;
    DustbinUNlock dustbin;
    GameDataEditor.GDEItemData unlockedDustbin;

    /// <summary>The cover with its endless-mode panel, the special offer slot and the purchase buttons.</summary>
    void BuildPurchases()
    {
        // RegisterPrefab returns the object used as the loader's prefab, and the offer's AddCoin
        // of 30000 takes 5000 to 35000 when paid.
        GameObject offer = Host.RegisterPrefab("SpecialOffer", () =>
        {
            SpecialOffer item = GarageScene.Ui<SpecialOffer>("SpecialOffer");
            item.key = "SpecialOfferKey";
            item.AddCoin = 30000;
            return item.gameObject;
        });
        // Main.Sington() is called before the scene closure, which reads the current car's data
        // from it.
        Main.Sington();
        Host.Build(() =>
        {
            GarageScene.Common();
            foreach (string name in new[] { "Cover", "FreeModePanel", "SpecialPanel" })
                GarageScene.Tween(name);
            cover = new GameObject("Cover").AddComponent<Cover>();
            cover.DestStar = new Text[0];
            cover.NowStar = new Text[0];
            cover.starStateSlot = new ImageSlot[0];
            cover.freeModeFriceText = GarageScene.Ui<Text>("FreeModePrice");
            cover.LockFreemodeImage = new GameObject("Locked");
            cover.nomalFreemodeImage = new GameObject("Open");
            cover.music = GarageScene.Ui<Toggle>("Music");
            cover.sound = GarageScene.Ui<Toggle>("Sound");
            GarageScene.Button("BuyFreeMode", cover.OnRealMoneyBuy);
            loader = GarageScene.Ui<SpecialOfferLoader>("OfferSlot");
            loader.specialOfferStoreItemPrefab = offer;
            loader.gameObject.AddComponent<Image>();
            dustbin = new GameObject("Dustbin").AddComponent<DustbinUNlock>();
            // The dustbin unlocks container 5 of the current car, and callBack stores the item so
            // the paid test can check that it is the same object.
            dustbin.itemData = Main.Sington().GetNowCarData().trashmaster_list[5];
            dustbin.callBack = item => unlockedDustbin = item;
            // With ads off from launch, the unpaid test expects RemoveAds to be gone and the Shop
            // image to be greyed.
            GarageScene.Ui<PurchaseRemoveAdButton>("RemoveAds").purchaseId = "RemoveAdKey";
            GarageScene.Ui<Image>("Shop").gameObject.AddComponent<RemoveAdButton>();
        });
        Host.Step();
    }

    [Fact]
    public void ShopFillsItsPacksAndPaysAPackOnlyWhenPaid()
    {
        // Pack 1 is CashKey_2: 1.99 shows as $1.99, and the counts get thousands separators,
        // 50,000 and +10,000.
        Shop shop = GarageScene.Shop();
        Host.Step();
        BuyCashButton pack = shop.cashButtons[1];
        Assert.Equal("CashKey_2", pack.key);
        Assert.Equal("$1.99", pack.priceText.text);
        Assert.Equal("50,000", pack.coinText.text);
        Assert.Equal("+10,000", pack.tempCoinText.text);
        Assert.False(shop.cashButtons[0].tempCoinText.gameObject.activeSelf);
        Assert.False(shop.cashButtons[0].hotMark.activeSelf);
        Assert.True(shop.cashButtons[2].hotMark.activeSelf);

        // The first click is unpaid and leaves 5000. The paid one adds coins and bonus, 5000 +
        // 50000 + 10000 = 65000, and WatchAddMoney then adds 10000 more.
        Click(pack);
        Assert.Equal(5000, Money);
        Unibiller.TestPayNextPurchase = true;
        Click(pack);
        Assert.Equal(65000, Money);

        shop.WatchAddMoney();
        Assert.Equal(75000, Money);
    }

    [Fact]
    public void UnpaidPurchasesChangeNothing()
    {
        BuildPurchases();
        // Three purchases are made without payment: free mode, the special offer and the dustbin.
        // Host.Run lets any delayed effect happen before the checks.
        Click(GameObject.Find("BuyFreeMode").GetComponent<Button>());
        loader.specialOfferItem.GetComponent<SpecialOffer>().ClickBuy();
        dustbin.Purchar("DustbinKey");
        Host.Run(0.5f);

        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Assert.True(cover.LockFreemodeImage.activeSelf);
        Assert.Equal(5000, Money);
        Assert.Null(unlockedDustbin);
        Assert.Equal(0, ZallalinSDK.Instance().TotalPurchaseCount());
        Assert.Equal(3, Unibiller.AllPurchasableItems.Length);

        // Every ad is off from launch, so the remove-ad buttons hide or grey out and buy nothing.
        Assert.Null(GameObject.Find("RemoveAds"));
        GameObject shopButton = GameObject.Find("Shop");
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), shopButton.GetComponent<Image>().color);
        // The remove-ad button is driven by pointer up, not click. After a Run of 1.5 no scene has
        // loaded, so loadedLevelName is still null.
        ExecuteEvents.Execute(shopButton, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
        Host.Run(1.5f);
        Assert.Null(Application.loadedLevelName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PaidPurchasesReachTheirBuyers()
    {
        BuildPurchases();
        // The offer item is created under the loader, and the loader's own Image is expected to be
        // fully transparent.
        Assert.Same(loader.transform, loader.specialOfferItem.transform.parent);
        Assert.Equal(0, loader.GetComponent<Image>().color.a);

        // The flag is set again before each of the three purchases below, and after the three,
        // TotalPurchaseCount is 3.
        Unibiller.TestPayNextPurchase = true;
        Click(GameObject.Find("BuyFreeMode").GetComponent<Button>());
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
        Assert.False(cover.LockFreemodeImage.activeSelf);
        Assert.True(cover.nomalFreemodeImage.activeSelf);

        Unibiller.TestPayNextPurchase = true;
        loader.specialOfferItem.GetComponent<SpecialOffer>().ClickBuy();
        Assert.Equal(35000, Money);
        Host.Run(0.5f);
        // Buying the offer scales the SpecialPanel tween to zero within the half-second run.
        Assert.Equal(Vector3.zero, GameObject.Find("SpecialPanel").transform.localScale);

        Unibiller.TestPayNextPurchase = true;
        dustbin.Purchar("DustbinKey");
        Assert.Same(dustbin.itemData, unlockedDustbin);
        Assert.Equal(3, ZallalinSDK.Instance().TotalPurchaseCount());
    }

    [Fact]
    public void ARestoreReachesTheRestoreHandler()
    {
        RestorePurchaseButton button = null;
        Host.Build(() =>
        {
            GarageScene.Common();
            // HiddenRestore keeps the default hideButtonOnAndroid and is expected to be gone after
            // one step, while Restore sets it to false so it stays.
            new GameObject("HiddenRestore").AddComponent<RestorePurchaseButton>();
            button = new GameObject("Restore").AddComponent<RestorePurchaseButton>();
            button.hideButtonOnAndroid = false;
        });
        Host.Step();
        Assert.Null(GameObject.Find("HiddenRestore"));

        // Pointer up on Restore shows a MessageBox with the success text and sets canRestoreFlag
        // and the CanRestorePurchaseItem pref to 1. CarKey_2 is not reported as a restorable item.
        ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
        MessageBox box = Object.FindObjectOfType<MessageBox>();
        Assert.Equal("Restore Purchase success!", box.transform.Find("Message").GetComponent<Text>().text);
        Assert.True(ZallalinSDK.Instance().canRestoreFlag);
        Assert.Equal(1, PlayerPrefs.GetInt("CanRestorePurchaseItem"));
        Assert.False(ZallalinSDK.Instance().CheckRestoreItem("CarKey_2"));
    }

    [Fact]
    public void TheFirstPurchaseRewardShowsAfterThePlayedLevelsWhileNothingWasBought()
    {
        int shown = 0;
        PurchaseTargetItem target = null;
        Host.RegisterScene("Cover", () =>
        {
            GarageScene.Common();
            FirstPurchaseRewardButton reward = new GameObject("FirstPurchaseReward").AddComponent<FirstPurchaseRewardButton>();
            reward.firstShowAction.AddListener(() => shown++);
            target = new GameObject("StarterPack").AddComponent<PurchaseTargetItem>();
            target.purchaseId = "StarterPackKey";
            target.testInfoText = GarageScene.Ui<Text>("Info");
        });
        // Two completed levels are not enough, because after loading Cover and running 0.6 the
        // reward is gone. A third level makes it stay and makes firstShowAction fire once.
        RatemeLevelHandler.GetInstance().CompleteLevel("1", null);
        RatemeLevelHandler.GetInstance().CompleteLevel("2", null);
        Host.LoadScene("Cover");
        Host.Run(0.6f);
        Assert.Null(GameObject.Find("FirstPurchaseReward"));

        RatemeLevelHandler.GetInstance().CompleteLevel("3", null);
        Host.LoadScene("Cover");
        Host.Run(0.6f);
        Assert.NotNull(GameObject.Find("FirstPurchaseReward"));
        Assert.Equal(1, shown);

        // An unpaid OnPurchase keeps the reward, while a paid one removes it and writes the
        // purchase result into testInfoText.
        target.OnPurchase();
        Assert.NotNull(GameObject.Find("FirstPurchaseReward"));
        Unibiller.TestPayNextPurchase = true;
        target.OnPurchase();
        Assert.Null(GameObject.Find("FirstPurchaseReward"));
        Assert.Equal("StarterPack-> purchased _> Removead : True", target.testInfoText.text);
    }

    [Fact]
    public void TheSpecialOfferShowsForItsWindowAndHidesForItsPause()
    {
        SpecialOfferTime offer = null;
        Host.Build(() =>
        {
            GarageScene.Tween("SpecialPanel");
            offer = new GameObject("SpecialOfferBadge").AddComponent<SpecialOfferTime>();
            offer.remainTime = GarageScene.Ui<Text>("Remain");
            offer.remainTime2 = GarageScene.Ui<Text>("Remain2");
            offer.remainShowTime = GarageScene.Ui<Text>("Wait");
            // Both waits are 0.4. Two steps of 0.1 add up to only 0.2, so the badge stays hidden
            // until the 450 ms Thread.Sleep lets real time pass the wait.
            offer.waitTime = 0.4f;
            offer.showTime = 0.4f;
        });
        Host.Step(0.1f);
        Host.Step(0.1f);
        Assert.Equal(Vector3.zero, offer.transform.localScale);

        Thread.Sleep(450);
        Host.Step(0.1f);
        Host.Step(0.1f);
        Assert.Equal(Vector3.one, offer.transform.localScale);
        // During the show window remainTime reads 00:00. After a second sleep past showTime the
        // badge hides again and SpecialOfferShowFlag is 0.
        Assert.Equal("00:00", offer.remainTime.text);

        Thread.Sleep(450);
        Host.Step(0.1f);
        Host.Step(0.1f);
        Assert.Equal(Vector3.zero, offer.transform.localScale);
        Assert.Equal(0, PlayerPrefs.GetInt("SpecialOfferShowFlag"));
    }

    [Fact]
    public void AWaitSavedOnTheLastDayOfLastYearIsOverInTheNewYear()
    {
        // lastRemainTime holds seconds since DateTime.MinValue. Noon on the last day of the
        // previous year plus 3600 seconds lies in the past, so with fristStart_SpecialOffer set to
        // 1 the badge is expected to show at once.
        System.TimeSpan lastYear = new System.DateTime(System.DateTime.Now.Year - 1, 12, 31, 12, 0, 0) - System.DateTime.MinValue;
        PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);
        PlayerPrefs.SetString("lastRemainTime", (lastYear.TotalSeconds + 3600).ToString());
        SpecialOfferTime offer = null;
        Host.Build(() =>
        {
            GarageScene.Tween("SpecialPanel");
            offer = new GameObject("SpecialOfferBadge").AddComponent<SpecialOfferTime>();
            offer.remainTime = GarageScene.Ui<Text>("Remain");
            offer.remainTime2 = GarageScene.Ui<Text>("Remain2");
        });
        Host.Step(0.1f);
        Host.Step(0.1f);
        Assert.Equal(Vector3.one, offer.transform.localScale);
    }

    [Fact]
    public void WithNoAdTheVideoButtonsHideOrSaySo()
    {
        Garage garage = GarageScene.Build();
        SkipLevelButton skip = null;
        NoADAvailable noAd = null;
        Host.Build(() =>
        {
            skip = GarageScene.Ui<SkipLevelButton>("SkipLevel");
            noAd = GarageScene.Ui<NoADAvailable>("NoAd");
        });
        // With no ad ready, the skip button shrinks to zero and the window shows the noad sprite.
        garage.paints.itemList[1].OnClick();
        Host.Step();
        WatchAdToUnlockItem window = Object.FindObjectOfType<WatchAdToUnlockItem>();
        Assert.Equal(Vector3.zero, skip.transform.localScale);
        Assert.Same(window.noad, window.buttonimage.sprite);

        // Watching anyway only opens the no-ad dialog and leaves the paint locked. NoADAvailable
        // opens its own message, and no zone is shown.
        window.OnWatchAd();
        Host.Step();
        Assert.Equal("No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.", Object.FindObjectOfType<InfoWindowsCtrl>().info.text);
        Assert.False(garage.paints.itemList[1].data.isunlcok);

        noAd.OnClick();
        Host.Step();
        Assert.Equal("Please check your internet connection!", Object.FindObjectOfType<InfoWindowsCtrl>().info.text);
        Assert.Empty(Advertisement.shownZones);
    }

    [Fact]
    public void AWatchedVideoUnlocksTheItemUpgradesTheTruckAndSkipsTheLevel()
    {
        Garage garage = GarageScene.Build();
        SkipLevelButton skip = null;
        Host.Build(() => skip = GarageScene.Ui<SkipLevelButton>("SkipLevel"));
        // Ads are ready from here, so the window shows havead and the skip button keeps its full
        // scale.
        Advertisement.TestAdReady = true;
        ItemBuyButton paint = garage.paints.itemList[2];
        paint.OnClick();
        Host.Step();
        WatchAdToUnlockItem window = Object.FindObjectOfType<WatchAdToUnlockItem>();
        Assert.Same(window.havead, window.buttonimage.sprite);
        Assert.Equal(Vector3.one, skip.transform.localScale);

        // A watched video unlocks paint 2 for free and leaves 5000, and the video upgrade takes
        // the truck to level 5.
        window.OnWatchAd();
        Assert.True(paint.data.isunlcok);
        Assert.Equal("car1_Paint3", garage.GetNowCar().nowpaint.Key);
        Assert.Equal(5000, Money);

        Click(GameObject.Find("UpgradeByVideo").GetComponent<Button>());
        Assert.Equal(5, garage.GetNowCar().nowLevel);

        // Skip unlocks level 2 and makes it current, then loads Garage through Loading. Three ads
        // were shown, one for each of the three video actions.
        skip.OnClick();
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Loading", 3));
        Assert.Equal("Garage", Loading.loadName);
        Assert.Equal(3, Advertisement.shownZones.Count);
        Assert.Empty(Host.Exceptions);
    }
}
