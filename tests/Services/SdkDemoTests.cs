/*
 * Drives the SDK demo screens through their buttons. The demo scene must change the ad priority,
 * send analytics, complete a level, show the rate prompt and the publisher page, freeze time and
 * load the cover scene. The banner test screen must fill a fold list with the banner types and
 * reload the banner when one is picked. The video item must report whether a rewarded video is
 * ready and hear when one was watched, and the message box demo must answer each button. BuildSdk
 * supplies the SDK object, ad handler and tracker, and BuildMessageBox the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class SdkDemoTests : ServiceTest
{
    [Fact]
    public void TheDemoSceneButtonsDriveAdsAnalyticsRateMeAndMoreGames()
    {
        // Empty factories only register the names, so loading "Demo" now and "Cover" later
        // succeeds.
        Host.RegisterScene("Cover", () => { });
        Host.RegisterScene("Demo", () => { });
        Host.LoadScene("Demo");
        BuildSdk();
        ZallalinDemoScene scene = null;
        Button priority = null, analytics = null, complete = null, rateMe = null, publisher = null, freeze = null, cover = null;
        Host.Build(() =>
        {
            scene = Ui<ZallalinDemoScene>("Demo");
            scene.info = Ui<Text>("Info", scene.transform);
            scene.timeScaleText = Ui<Text>("TimeScale", scene.transform);
            scene.levelInputField = Ui<InputField>("Level", scene.transform);
            scene.levelInputField.text = "Level 3";
            scene.levelIndexInputField = Ui<InputField>("LevelIndex", scene.transform);
            scene.coverSceneName = "Cover";
            priority = ButtonTo("OwnAdFirst", () => scene.change_priority(3));
            analytics = ButtonTo("Analytics", scene.TestAnalytics);
            complete = ButtonTo("Complete", scene.TriggerComplete);
            rateMe = ButtonTo("RateMe", scene.ShowRateme);
            publisher = ButtonTo("Publisher", scene.ShowPublishPage);
            freeze = ButtonTo("Freeze", scene.SetTimeScaleFreeze);
            cover = ButtonTo("Cover", scene.LoadCoverScene);
        });
        Host.Step();
        // Building the screen must not request any ad yet.
        Assert.Empty(AdsHandler.requests);
        // The level index field is expected to read "0" after the first step.
        Assert.Equal("0", scene.levelIndexInputField.text);

        Click(priority);
        Click(analytics);
        Click(complete);
        Click(rateMe);
        Click(publisher);
        Click(freeze);
        Host.Step();

        // The info text is expected to start with the priority legend followed by 3, the priority
        // the button passes.
        Assert.StartsWith("Priority_Ad( 1 Admob , 2 UnityAds , 3 Own Ad):3", scene.info.text);
        Assert.Equal("0", scene.timeScaleText.text);
        // Each string joins category, action, label and value with spaces: the action is the scene
        // name "Demo", the completed level takes its name from the field text "Level 3", and the
        // counts run 0 and 1.
        Assert.Equal(new[] { "Change Scene Demo  Count: 0", "Level 3 Demo  Count: 1" },
            GoogleAnalyticsV4.hits.ConvertAll(h => h.category + " " + h.action + " " + h.label + " " + h.value));
        // The completed level counts as one played level for the rate prompt.
        Assert.Equal(1, WelbeVel.Rateme.RatemeLevelHandler.PlayedLevelCount());
        // These checks read the WelbeVel singletons, while the analytics tests read the
        // ZenmerexGames ones; the base constructor resets both.
        Assert.True(WelbeVel.Common.Singleton<WelbeVel.MoreGames.MoreGamesManager>.GetInstance().shown);
        Assert.True(WelbeVel.Rateme.RatemeHandler.GetInstance().promptShown);
        Assert.Equal(1, WelbeVel.Common.Singleton<WelbeVel.MoreGames.MoreGamesManager>.GetInstance().publisherPageOpenCount);
        Click(cover);
        Host.Step();
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheBannerTestScreenListsTheBannerChoicesAndReloadsTheBannerOnASelection()
    {
        ZallalinSDK sdk = BuildSdk();
        Host.Run(0.6f);
        sdk.OpenAdMobeBannerAllTheTime();
        ZallalinBannarTest screen = null;
        FoldItem size = null;
        Host.Build(() =>
        {
            screen = new GameObject("BannerTest").AddComponent<ZallalinBannarTest>();
            screen.admobBannerLoader = new GameObject("Banner").AddComponent<ZallalinAdMobBanner>();
            size = Ui<FoldItem>("SizeType");
            size.itemButtonRoot = Ui<RectTransform>("Items", size.transform);
            size.selectValue = Ui<Button>("Selected", size.transform);
            Ui<Text>("Text", size.selectValue.transform);
            size.itemPrefab = Ui<Button>("Item", size.itemButtonRoot);
            Ui<Text>("Text", size.itemPrefab.transform);
            size.ValueChangeEvent.AddListener(() => screen.ChangeSizeType(size));
            screen.sizeTypeItemList = new[] { size };
            screen.layoutTypeItemList = new FoldItem[0];
        });
        Host.Step();
        // Calls made while building are cleared, so the list below holds only what the selection
        // causes.
        AdmobAd.Instance().calls.Clear();

        // The items follow the enum's declaration order, and the first one starts selected.
        Assert.Equal(new[] { "BANNER", "MEDIUM_RECTANGLE", "FULL_BANNER", "LEADERBOARD", "SMART_BANNER" },
            size.itemButtons.ConvertAll(b => b.transform.GetChild(0).GetComponent<Text>().text));
        Assert.Equal("BANNER", size.selectValue.GetComponentInChildren<Text>().text);
        // Unfolding grows the item root to full scale over the run.
        size.ToggleFold();
        Host.Run(1f);
        Assert.Equal(Vector3.one, size.itemButtonRoot.localScale);
        // Picking the second item sets the value and banner type and makes exactly one
        // LoadBannerAd call, at TOP_LEFT and not hidden.
        size.OnSelect(size.itemButtons[1]);

        Assert.Equal("MEDIUM_RECTANGLE", size.Value);
        Assert.Equal(AdmobAd.BannerAdType.MEDIUM_RECTANGLE, screen.admobBannerLoader.bannerType);
        Assert.Equal(new[] { "LoadBannerAd MEDIUM_RECTANGLE TOP_LEFT hide:False" }, AdmobAd.Instance().calls);
        screen.CloseBannerAd();
        Assert.Equal("DestroyBannerAd", AdmobAd.Instance().calls[1]);

        // Reinitialising with the reversed names shows the items follow the given list order, so
        // the first item is now SMART_BANNER.
        List<string> reversed = screen.GetEnumStringList(typeof(AdmobAd.BannerAdType));
        reversed.Reverse();
        size.Init(reversed, "BANNER");
        Assert.Equal(reversed, size.itemButtons.ConvertAll(b => b.transform.GetChild(0).GetComponent<Text>().text));
        size.OnSelect(size.itemButtons[0]);
        Assert.Equal(AdmobAd.BannerAdType.SMART_BANNER, screen.admobBannerLoader.bannerType);
    }

    [Fact]
    public void TheVideoItemShowsWhetherVideosAreReadyAndHearsWhenOneWasWatched()
    {
        BuildSdk();
        WatchUnityVideoAdItem item = null;
        ShowAdOnLoad onLoad = null;
        Host.Build(() =>
        {
            onLoad = new GameObject("ShowAdOnLoad").AddComponent<ShowAdOnLoad>();
            item = Ui<WatchUnityVideoAdItem>("WatchVideo");
            item.testInfoText = Ui<Text>("Info", item.transform);
            item.rewardVideoReadyInfo = Ui<Text>("RewardReady", item.transform);
        });
        Host.Step();
        // With no ad ready, the item reports False, and a click must not log a completion.
        Assert.Equal("IsRewardUnityVideoAdReady : False", item.rewardVideoReadyInfo.text);
        item.OnClickWatchVideo();
        Assert.DoesNotContain("OnUnityVideoAdCompleted", item.testInfoText.text);

        // Marking the test ad ready and stepping once lets the item refresh its readiness text.
        Advertisement.TestAdReady = true;
        Host.Step();
        item.OnClickWatchVideo();

        Assert.Equal("IsRewardUnityVideoAdReady : True", item.rewardVideoReadyInfo.text);
        // The video is shown in the "rewardedVideo" zone, and its completion is appended to the
        // info text after the click line.
        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.shownZones);
        Assert.EndsWith("WatchVideo-> OnClickWatchVideo\nWatchVideo-> OnUnityVideoAdCompleted", item.testInfoText.text);
        Assert.Equal("video", onLoad.zoneID);
    }

    [Fact]
    public void TheMessageBoxDemoShowsEachDialogAndAnswersTheButtonPressed()
    {
        MessageBox box = BuildMessageBox();
        MessageBoxDemo demo = null;
        Host.Build(() => demo = new GameObject("Demo").AddComponent<MessageBoxDemo>());

        // The tip shows only the ok button, labelled "Get it".
        demo.ShowOkTip();
        Assert.Equal("this is a tip!", MessageOf(box));
        Assert.Equal("Get it", BoxButton(box, "ok").GetComponentInChildren<Text>().text);
        Assert.False(BoxButton(box, "yes").gameObject.activeSelf || BoxButton(box, "cancel").gameObject.activeSelf);
        Click(BoxButton(box, "ok"));
        // A press replaces the message with the answer for the button pressed.
        Assert.Equal("You click Ok", MessageOf(box));

        demo.ShowYesNo();
        Assert.False(BoxButton(box, "ok").gameObject.activeSelf);
        Click(BoxButton(box, "no"));
        Assert.Equal("You click No", MessageOf(box));

        demo.ShowOption();
        Assert.Equal("Live", BoxButton(box, "no").GetComponentInChildren<Text>().text);
        // Cancel gets its own answer; the following ok closes the box.
        Click(BoxButton(box, "cancel"));
        Assert.Equal("You just give up!", MessageOf(box));
        Click(BoxButton(box, "ok"));
        Assert.False(box.gameObject.activeSelf);
    }
}
