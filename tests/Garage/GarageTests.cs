/*
 * Checks the garage flow through the scene that GarageScene.Build makes: browsing trucks, the stat
 * bars, buying and upgrading with coins, the real-money unlock, the badges, and the paint and
 * container lists. Each test drives the scene with clicks or direct dialog calls, then checks
 * fields, texts and Money. The expected numbers assume a fresh save with 5000 coins and the first
 * truck selected.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GarageTest
{
    /// <summary>
    /// Steps Host once, then returns the first object of type T found; the tests use it to fetch
    /// the dialog or window the last action opened.
    /// </summary>
    static T Find<T>() where T : Object
    {
        Host.Step();
        return Object.FindObjectOfType<T>();
    }

    static GameObject Named(string name)
    {
        return GameObject.Find(name);
    }

    [Fact]
    public void BrowsingBuyingAndUpgradingATruck()
    {
        // On the first truck the Left button is hidden and the speed target is 70.
        Garage garage = GarageScene.Build();
        Assert.False(garage.leftButton.activeSelf);
        Assert.Equal(70, garage.speedImageSlot.targetSlot);

        // Right moves to truck index 1, whose price, real-money price and stats replace the first
        // truck's.
        Click(garage.rightButton.GetComponent<Button>());
        Assert.Equal(1, garage.nowCar);
        Assert.True(garage.leftButton.activeSelf);
        Assert.True(garage.carShows[1].activeSelf);
        Assert.False(garage.carShows[0].activeSelf);
        Assert.Equal("8000", garage.carNeedMoney.text);
        Assert.Equal("$1.99", Named("CarNeedRealMoneyText").GetComponent<Text>().text);
        Assert.Equal(80, garage.speedImageSlot.targetSlot);
        Assert.Equal(29, garage.handleImageSlot.targetSlot);

        // 10000 coins cover the 8000 price, which leaves 2000 after Yes.
        Money = 10000;
        Click(Named("Buy").GetComponent<Button>());
        InfoWindowsCtrl dialog = Find<InfoWindowsCtrl>();
        Assert.Equal("Do you wanna buy this Truck ?", dialog.info.text);
        dialog.OnYes();
        Assert.Equal(2000, Money);
        Assert.True(garage.GetNowCar().isunlcok);

        // Upgrading this truck costs 600 (2000 down to 1400) and lifts it from level 1 to 2 and
        // its speed target from 80 to 84.
        Click(Named("Upgrade").GetComponent<Button>());
        Find<InfoWindowsCtrl>().OnYes();
        Assert.Equal(1400, Money);
        Assert.Equal(2, garage.GetNowCar().nowLevel);
        Assert.Equal(84, garage.speedImageSlot.targetSlot);

        Click(Named("Back").GetComponent<Button>());
        // RunUntil returns whether Cover loaded within the limit of 3, and Exceptions is expected
        // empty after the whole run.
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Cover", 3));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheStatBarsShowTheTrucksValuesAndTheirTargetPoles()
    {
        Garage garage = GarageScene.Build();
        ImageSlot speed = garage.speedImageSlot;
        // The text shows current/target followed by t, and the target pole sits at 70/200 of the
        // bar's 100, which is x 35; the second truck's 80 gives 40.
        Assert.Equal("0/70t", speed.text.text);
        Assert.Equal(0f, speed.currentPercent);
        Assert.Equal(35f, speed.targetPoleImage.rectTransform.localPosition.x, 3);
        Assert.Equal(0f, speed.currentPoleImage.rectTransform.localPosition.x);

        Click(garage.rightButton.GetComponent<Button>());
        Assert.Equal("0/80t", speed.text.text);
        Assert.Equal(40f, speed.targetPoleImage.rectTransform.localPosition.x, 3);
    }

    [Theory]
    [InlineData(0, "LevelSelect")]
    [InlineData(1, "Loading")]
    public void PlayGoesToLevelSelectOrInFreeModeToTheGame(int freeMode, string scene)
    {
        Garage garage = GarageScene.Build();
        // IsFreeMode is used as the pref key. A value of 0 leads to LevelSelect and 1 leads to
        // Loading with loadName ingame, and in either case the second truck is saved as nowcar.
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, freeMode);
        Click(garage.rightButton.GetComponent<Button>());
        Click(Named("Play").GetComponent<Button>());
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == scene, 3));
        Assert.Equal("car2", Main.Sington().GetUserData().nowcar);
        if (freeMode == 1)
            Assert.Equal("ingame", Loading.loadName);
    }

    [Fact]
    public void WithoutEnoughMoneyNothingIsBoughtAndTheShopIsOffered()
    {
        // The Shop scene is registered before the garage so that the not-enough-cash dialog's Yes
        // can load it.
        Host.RegisterScene("Shop", () => GarageScene.Shop());
        Garage garage = GarageScene.Build();
        Click(garage.rightButton.GetComponent<Button>());
        Click(Named("Buy").GetComponent<Button>());
        Find<InfoWindowsCtrl>().OnYes();
        // The starting 5000 is under the 8000 price, so nothing changes. The paint window's
        // message differs from this one in one word, want versus wanna, and each text is matched
        // exactly.
        Assert.Equal("Not enough cash!\nDo you want to buy some?", Find<InfoWindowsCtrl>().info.text);
        Assert.Equal(5000, Money);
        Assert.False(garage.GetNowCar().isunlcok);

        Money = 100;
        garage.paints.itemList[1].OnClick();
        Find<WatchAdToUnlockItem>().OnBuy();
        InfoWindowsCtrl dialog = Find<InfoWindowsCtrl>();
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", dialog.info.text);
        Assert.Equal(100, Money);
        Assert.False(garage.paints.itemList[1].data.isunlcok);

        dialog.OnYes();
        // Yes loads Shop, and Back from the shop goes through Loading with Garage as the scene to
        // load.
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Shop", 3));
        Object.FindObjectOfType<Shop>().Back();
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Loading", 3));
        Assert.Equal("Garage", Loading.loadName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void UpgradingStopsAtTheCap()
    {
        Garage garage = GarageScene.Build();
        Money = 100000;
        // Four upgrades at 300 each take the first truck from level 1 to the cap at 5 and its
        // speed to 86. Host.Run gives the tween and the badge check time to update.
        for (int i = 0; i < 4; i++)
        {
            Click(Named("Upgrade").GetComponent<Button>());
            Find<InfoWindowsCtrl>().OnYes();
        }
        Host.Run(0.5f);
        Assert.Equal(5, garage.GetNowCar().nowLevel);
        Assert.Equal(86, garage.speedImageSlot.targetSlot);
        Assert.Equal(100000 - 4 * 300, Money);
        Assert.Equal(Vector3.zero, Named("UpgradeButton2").transform.localScale);
        Assert.False(Named("Badges").GetComponent<GarageUnlockCheck>().upgradeAvailable.activeSelf);
    }

    [Fact]
    public void ARealMoneyTruckUnlocksOnlyWhenPaid()
    {
        Garage garage = GarageScene.Build();
        Click(garage.rightButton.GetComponent<Button>());
        Click(Named("BuyWithRealMoney").GetComponent<Button>());
        // Without TestPayNextPurchase the purchase is not paid and nothing unlocks.
        Assert.False(garage.GetNowCar().isunlcok);
        Assert.False(garage.GetNowCar().paint_list[4].isunlcok);

        // Once paid, the truck and all its paints and wheels unlock, container 5 stays locked, and
        // no coins are spent.
        Unibiller.TestPayNextPurchase = true;
        Click(Named("BuyWithRealMoney").GetComponent<Button>());
        Assert.True(garage.GetNowCar().isunlcok);
        Assert.True(garage.GetNowCar().paint_list.TrueForAll(item => item.isunlcok));
        Assert.True(garage.GetNowCar().wheel_list.TrueForAll(item => item.isunlcok));
        Assert.False(garage.GetNowCar().trashmaster_list[5].isunlcok);
        Assert.Equal(5000, Money);
    }

    [Fact]
    public void TheBadgesShowWhatThePlayerCanAfford()
    {
        Garage garage = GarageScene.Build();
        GarageUnlockCheck badges = Named("Badges").GetComponent<GarageUnlockCheck>();
        // 700 affords a paint, a wheel and an upgrade but not the container, which needs 1000, as
        // the container test's drop from 5000 to 4000 shows.
        Money = 700;
        Host.Run(0.3f);
        Assert.True(badges.paintUnlockAvailable.activeSelf);
        Assert.True(badges.tyreUnlockAvailable.activeSelf);
        Assert.True(badges.upgradeAvailable.activeSelf);
        Assert.False(badges.containeAvailable.activeSelf);

        Money = 1000;
        Host.Run(0.3f);
        Assert.True(badges.containeAvailable.activeSelf);
    }

    [Fact]
    public void BuyingAPaintWithCoinsEquipsItAndKeepsItOnTheCar()
    {
        Garage garage = GarageScene.Build();
        ItemBuyButton paint = garage.paints.itemList[1];
        Assert.True(paint.carlock.gameObject.activeSelf);
        // The second paint costs 600, so buying it leaves 4400 and equips it, and choosing owned
        // paints afterwards costs nothing.
        Assert.Equal("600", paint.needmoney.text);

        paint.OnClick();
        WatchAdToUnlockItem window = Find<WatchAdToUnlockItem>();
        Assert.Equal("600", window.itembuyText.text);
        window.OnBuy();
        Assert.Equal(4400, Money);
        Assert.False(paint.carlock.gameObject.activeSelf);
        Assert.Equal("car1_Paint2", garage.GetNowCar().nowpaint.Key);
        Assert.True(paint.selectedFrame[0].enabled);
        Assert.False(garage.paints.itemList[0].selectedFrame[0].enabled);

        garage.paints.itemList[0].OnClick();
        Assert.Equal("car1_Paint1", garage.GetNowCar().nowpaint.Key);
        paint.OnClick();
        Assert.Equal("car1_Paint2", garage.GetNowCar().nowpaint.Key);
        Assert.Equal(4400, Money);

        // Restart keeps the save because GameTest deletes the data folder only in Dispose, so both
        // the equip and the unlock are read back through Main.
        Host.Restart();
        Assert.Equal("car1_Paint2", Main.Sington().GetNowCarData().nowpaint.Key);
        Assert.True(Main.Sington().GetNowCarData().paint_list[1].isunlcok);
    }

    [Fact]
    public void ChoosingAContainerChangesTheCapacityShown()
    {
        Garage garage = GarageScene.Build();
        // The default container gives capacity 40. Container 1 shows 50T, and once it is bought
        // for 1000 it sets the bar to 50 and shows its own model while hiding the first.
        Assert.Equal(40, garage.maxFullCapacityImageSlot.targetSlot);
        ItemBuyButton container = garage.trashmasters.itemList[1];
        Assert.Equal("50T", container.capacityValue.text);

        container.OnClick();
        Find<WatchAdToUnlockItem>().OnBuy();
        Assert.Equal(4000, Money);
        Assert.Equal("trashmaster2", garage.GetNowCar().current_master.Key);
        Assert.Equal(50, garage.maxFullCapacityImageSlot.targetSlot);
        Assert.True(garage.trashmasterTrasnform[1].gameObject.activeSelf);
        Assert.False(garage.trashmasterTrasnform[0].gameObject.activeSelf);
        Assert.True(garage.cars[3].trashmaster_list[1].isunlcok);
    }
}
