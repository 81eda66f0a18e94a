/*
 * Checks the ad and house-ad objects against recording doubles. AdmobAd.Instance().calls lists
 * each AdMob call as text, and GoogleAnalyticsV4.hits keeps the analytics events. Host.OpenedUrls
 * and Host.GuiTexts keep what was opened or drawn. BuildSdk creates the SDK object. The house-ad
 * tests share the panel fields set up by BuildHouseAdPanel, which each test calls first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : ServiceTest
{
    List<string> AdMobCalls
    {
        get { return AdmobAd.Instance().calls; }
    }

    [Fact]
    public void AtLaunchEveryAdIsSwitchedOffSoOnlyUngatedCallsReachAdMob()
    {
        // Set to 1 before launch; the asserts below show that the launch writes 0.
        PlayerPrefs.SetInt("IsZallalinSDKBannerOpen", 1);
        ZallalinSDK sdk = BuildSdk();
        Transform conflict = null;
        Host.Build(() =>
        {
            InterstitialAdConflictObjects conflicts = new GameObject("Popup").AddComponent<InterstitialAdConflictObjects>();
            // Reset is called by hand here. Afterwards the conflict object is found at scale zero.
            conflicts.Reset();
            conflict = conflicts.transform;
            ZallalinAdMob interstitial = new GameObject("Interstitial").AddComponent<ZallalinAdMob>();
            interstitial.AdMobId = "unit-1";
            interstitial.showCount = new int[0];
            new GameObject("Banner").AddComponent<ZallalinAdMobBanner>();
        });

        Assert.False(sdk.isAdmobBannerOpen || sdk.isAdmobInterstitialOpen || sdk.isHouseadOpen);
        Assert.Equal(0, PlayerPrefs.GetInt("IsZallalinSDKBannerOpen"));
        // GetInt falls back to 1 here, so reading 0 means the launch wrote 0 itself.
        Assert.Equal(0, PlayerPrefs.GetInt("IsZallalinSDKHouseAdOpen", 1));
        Host.Run(3f);
        // Even after 3 of run time an interstitial request reaches nothing, because the launch
        // left the interstitial switch off.
        sdk.ShowInterstisialAdmob();

        // Only the interstitial's Init gets through to AdMob; the banner makes no call.
        Assert.Equal(new[] { "Init unit-1" }, AdMobCalls);
        Assert.Empty(AdsHandler.requests);
        Assert.Equal(Vector3.zero, conflict.localScale);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ALockedBannerLoadsHiddenAndShowsWhenTheLastLockGoes()
    {
        ZallalinSDK sdk = BuildSdk();
        Host.Run(0.6f);
        // Opened after the 0.6 run, before the toggler and banner are built.
        sdk.OpenAdMobeBannerAllTheTime();
        BannerToggler toggler = null;
        Host.Build(() =>
        {
            toggler = new GameObject("Shop").AddComponent<BannerToggler>();
            toggler.autoLockBanner = toggler.autoUnLockBanner = true;
            ZallalinAdMobBanner banner = new GameObject("Banner").AddComponent<ZallalinAdMobBanner>();
            banner.adLayoutPosition = AdmobAd.AdLayout.BOTTOM_CENTER;
        });
        Host.Run(2.5f);

        // The toggler's lock hides the banner first, so the banner then loads with hide set to
        // true.
        Assert.Equal(new[] { "HideBannerAd", "LoadBannerAd BANNER BOTTOM_CENTER hide:True" }, AdMobCalls);
        toggler.gameObject.SetActive(false);
        // Deactivating the toggler removes its lock, and with no lock left the banner is shown.
        Assert.Equal("ShowBannerAd", AdMobCalls[AdMobCalls.Count - 1]);
    }

    [Fact]
    public void TheShowEveryNCounterShowsTheItemOnlyOnEveryNthWake()
    {
        List<bool> shown = new List<bool>();
        for (int wake = 0; wake < 5; wake++)
        {
            ZallalinItemShowCtrl item = null;
            // Each wake builds a new object, so the count of wakes must be kept outside the
            // object.
            Host.Build(() =>
            {
                item = new GameObject("MoreGames").AddComponent<ZallalinItemShowCtrl>();
                item.showCount = new[] { 2, 1 };
            });
            shown.Add(item.transform.localScale != Vector3.zero);
        }

        // With showCount {2, 1} the item is hidden on wakes 1, 2 and 4 and shown on wakes 3 and 5.
        Assert.Equal(new[] { false, false, true, false, true }, shown);
    }

    InterstitalHouseAdPanel panel;
    InterstitalHouseAdPanelButton panelButton;
    GameObject readyItem, notReadyItem;

    void BuildHouseAdPanel()
    {
        Host.Build(() =>
        {
            new GameObject("GAv4", typeof(GoogleAnalyticsV4));
            panel = Ui<InterstitalHouseAdPanel>("HouseAdPanel");
            panel.itemRoot = Ui<RectTransform>("Root", panel.transform).gameObject;
            readyItem = Ui<RectTransform>("NewGame", panel.itemRoot.transform).gameObject;
            notReadyItem = Ui<RectTransform>("NoGame", panel.itemRoot.transform).gameObject;
            panel.newGameReadyItems.Add(readyItem);
            panel.newGameNoReadyItems.Add(notReadyItem);
            panel.newGamePanelImage = Ui<Image>("Image", readyItem.transform);
            panelButton = Ui<InterstitalHouseAdPanelButton>("NewGamesButton");
            panelButton.analyticsKeyWord = "Win";
        });
        // One step lets the panel and button run their start-up before a test uses them.
        Host.Step();
    }

    [Fact]
    public void WithNoHouseAdReadyThePanelButtonOpensMoreGamesInstead()
    {
        BuildHouseAdPanel();
        // With no house ad ready the panel's item root stays inactive.
        Assert.False(panel.itemRoot.activeSelf);

        PointerUp(panelButton);

        Assert.True(ZenmerexGames.Common.Singleton<ZenmerexGames.MoreGames.MoreGamesManager>.GetInstance().shown);
        Assert.False(panel.itemRoot.activeSelf);
        Assert.Equal("Win Click OpenMoreGames  Button --> Publish Page ? False", GoogleAnalyticsV4.hits[0].category);
        bool closed = false;
        InterstitalHouseAdPanel.Show("Win", () => closed = true);
        // With no ad ready, Show runs the close callback before returning.
        Assert.True(closed);
    }

    [Fact]
    public void AReadyHouseAdShowsInThePanelAndOpensItsGame()
    {
        BuildHouseAdPanel();
        Sprite ad = Sprite.Create(new Texture2D(300, 250), new Rect(0, 0, 300, 250), Vector2.one * 0.5f);
        // These switches make the next ad query report a ready ad with this image and link.
        vg_owninterstitial.TestAdReady = true;
        vg_owninterstitial.TestAdImage = ad;
        vg_owninterstitial.TestAdLink = "market://details?id=new.game";

        PointerUp(panelButton);

        Assert.True(panel.itemRoot.activeSelf && readyItem.activeSelf);
        Assert.False(notReadyItem.activeSelf);
        Assert.Same(ad, panel.newGamePanelImage.sprite);
        // The image is resized to the sprite's own 300 by 250.
        Assert.Equal(new Vector2(300, 250), panel.newGamePanelImage.rectTransform.sizeDelta);
        panel.OnClickNewGame();
        Assert.Equal(new[] { "market://details?id=new.game" }, Host.OpenedUrls);
        bool closed = false;
        panel.onCloseCallback = () => closed = true;
        panel.CloseNewGamesPanel();
        // Closing both runs the callback and hides the item root.
        Assert.True(closed && !panel.itemRoot.activeSelf);
        Assert.Equal(new[] { "HouseAdNewsPanel Winready:TrueGameLink:market://details?id=new.game Clicked",
            "HouseAdNewsPanel Win_OnClickNewGame:market://details?id=new.game Clicked" },
            GoogleAnalyticsV4.hits.ConvertAll(h => h.category));
    }

    [Fact]
    public void TheNoAdButtonAsksToCheckTheConnection()
    {
        Host.RegisterPrefab("Dialog", () =>
        {
            InfoWindowsCtrl dialog = Ui<InfoWindowsCtrl>("Dialog");
            dialog.info = Ui<Text>("Info", dialog.transform);
            dialog.ok = Ui<Button>("Ok", dialog.transform).gameObject;
            dialog.yes = Ui<Button>("Yes", dialog.transform).gameObject;
            dialog.no = Ui<Button>("No", dialog.transform).gameObject;
            dialog.priceUnlockButton = dialog.coinUnlockButton = dialog.closeButton = Ui<Button>("Close", dialog.transform).gameObject;
            return dialog.gameObject;
        });
        NoADAvailable noAd = null;
        Host.Build(() =>
        {
            Ui<RectTransform>("FWindow");
            noAd = Ui<NoADAvailable>("WatchVideo");
        });

        // The click goes straight to OnClick, not through pointer events.
        noAd.OnClick();

        InfoWindowsCtrl shown = Object.FindObjectOfType<InfoWindowsCtrl>();
        Assert.Equal("Please check your internet connection!", shown.info.text);
        // The connection message comes with the ok button hidden at scale zero and the yes button
        // shown.
        Assert.Equal(Vector3.zero, shown.ok.transform.localScale);
        Assert.Equal(Vector3.one, shown.yes.transform.localScale);
    }

    [Fact]
    public void TheDebugOverlayOpensOnlyAfterMoreThanThirtyTapsInARowInTheCorner()
    {
        BuildSdk();
        Host.Step();
        for (int tap = 1; tap <= 62; tap++)
        {
            // Tap 31 lands away from the corner and breaks the run. Taps 32 to 62 make 31 corner
            // taps in a row, the first run of more than thirty, so the overlay appears only on tap
            // 62.
            Host.Mouse(tap == 31 ? new Vector3(500, 50, 0) : new Vector3(50, 50, 0), true);
            Host.Step();
            Assert.Equal(tap == 62, Host.GuiTexts.Count == 1);
        }
        // The overlay draws this single line of text.
        Assert.Equal("-isloadFalse", Host.GuiTexts[0]);
    }
}
