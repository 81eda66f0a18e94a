/*
 * Checks the Cover, Help, settings, coins and helper objects of the menu side. Each test builds a
 * scene with MenuScene, clicks named buttons, then runs Host until a panel's scale or the loaded
 * scene name changes. Some tests call Relaunch between steps, so prefs written by one launch are
 * read by the next one. The star rules use 21 as the number that unlocks endless mode.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : MenuTest
{
    [Fact]
    public void PlayGoesToHelpFirstAndToTheGarageAfterAndProModeToLevelSelect()
    {
        MenuScene.Cover();
        Host.Step();
        Click("Play");
        // On the first Play the game opens Help.
        Assert.True(Reaches("Help"));

        MenuScene.Cover();
        Host.Step();
        Click("ProMode");
        Assert.True(Reaches("LevelSelect"));
        Assert.False(ModeInfo.GetSington().IsInFreeMode());

        MenuScene.Cover();
        Host.Step();
        Click("Play");
        // A later Play in the same run goes to the Garage through the Loading scene, with
        // Loading.loadName telling it where.
        Assert.True(Reaches("Loading"));
        Assert.Equal("Garage", Loading.loadName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SettingsOpenAndClose()
    {
        MenuScene.Cover();
        Host.Step();
        Click("SettingButton");
        Assert.True(Host.RunUntil(() => Shown("Setting"), 1));
        // The settings button toggles the panel: a second click hides it.
        Click("SettingButton");
        Assert.True(Host.RunUntil(() => Hidden("Setting"), 1));
        Click("SettingButton");
        // The panel is given half a run to open before the close button is tried.
        Host.Run(0.5f);
        Click("CloseSetting");
        Assert.True(Host.RunUntil(() => Hidden("Setting"), 1));
        Click("SettingButton");
        Assert.True(Host.RunUntil(() => Shown("Setting"), 1));
    }

    [Fact]
    public void TheCoverShowsTheStarsAgainstTheUnlockNumberAndRotatesTheTips()
    {
        SetStars(12);
        Cover cover = MenuScene.Cover();
        Host.Step();
        Assert.Equal("12", cover.NowStar[0].text);
        Assert.Equal("/21", cover.DestStar[0].text);
        // 12 of 21 stars is about 0.571, checked to three decimals on both the slot and the star
        // bar.
        Assert.Equal(12f / 21, cover.starStateSlot[0].currentImage.fillAmount, 3);
        Assert.Equal(12f / 21, GameObject.Find("StarBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("$3.99", cover.freeModeFriceText.text);
        Assert.True(Host.RunUntil(() => Shown("Cover") && Shown("Info1"), 1.5f));
        Assert.True(Hidden("StarFull"));

        // The tips take turns: Tip1 shows within 5 while Info1 gives way to Info2, and then Tip2
        // replaces Tip1.
        Assert.True(Host.RunUntil(() => Shown("Tip1"), 5));
        Assert.True(Hidden("Tip2") && Shown("Info2") && Hidden("Info1"));
        Assert.True(Host.RunUntil(() => Shown("Tip2") && Hidden("Tip1"), 5));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EndlessModeIsLockedBelowTheStarNumberAndEntersFreeModeThroughTheGarageAtIt()
    {
        SetStars(20);
        Cover cover = MenuScene.Cover();
        Host.Step();
        // 20 stars is one short of 21, so endless mode stays locked and its button only opens the
        // purchase panel.
        Assert.True(cover.LockFreemodeImage.activeSelf);
        Assert.False(cover.nomalFreemodeImage.activeSelf);
        Click("EndlessMode");
        Assert.True(Host.RunUntil(() => Shown("FreeModePanel"), 1));
        Click("CloseFreeModePanel");
        Assert.True(Host.RunUntil(() => Hidden("FreeModePanel"), 1));

        SetStars(21);
        cover = MenuScene.Cover();
        Host.Step();
        Assert.False(cover.LockFreemodeImage.activeSelf);
        Assert.True(cover.nomalFreemodeImage.activeSelf);
        Assert.True(Host.RunUntil(() => Shown("StarFull"), 1));
        Click("EndlessMode");
        Assert.True(Reaches("Loading"));
        Assert.Equal("Garage", Loading.loadName);
        // At 21 stars the button enters free mode and stores 1 under the mode's entered key.
        Assert.True(ModeInfo.GetSington().IsInFreeMode());
        Assert.Equal(1, PlayerPrefs.GetInt(ModeInfo.GetSington().HaveEnteredFreeMode));
    }

    [Fact]
    public void TheUnpaidEndlessModePurchaseLeavesItLocked()
    {
        Cover cover = MenuScene.Cover();
        Host.Step();
        Click("EndlessMode");
        Click("Buy");
        Host.Run(1);

        // The purchase item exists, but with the purchase left unpaid nothing unlocks and the
        // panel stays open.
        Assert.NotNull(Unibiller.GetPurchasableItemById("FreeModeKey_6"));
        Assert.True(cover.LockFreemodeImage.activeSelf);
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Assert.True(Shown("FreeModePanel"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SoundAndMusicTogglesSetTheVolumesShowTheirStateAndAreKept()
    {
        Cover cover = MenuScene.Cover();
        Host.Step();
        Click("Sound");
        Click("Music");
        Host.Step();
        // One click on each toggle turns it off, and both volumes drop to 0.
        Assert.Equal(0f, PersistentAudioSettings.MixerVolume);
        Assert.Equal(0f, PersistentAudioSettings.MusicVolume);
        ONOFF sound = cover.sound.GetComponent<ONOFF>();
        Assert.Same(MenuScene.Dark, sound.on.sprite);
        Assert.Same(MenuScene.Lit, sound.off.sprite);

        Relaunch();
        SoundSetting setting = MenuScene.SoundSetting();
        Host.Step();
        // After the relaunch, the settings panel of the other scenes reads the off states saved by
        // the cover.
        Assert.False(setting.sound.isOn);
        Assert.False(setting.music.isOn);
        Click("Music");
        Host.Step();
        Assert.Equal(1f, PersistentAudioSettings.MusicVolume);
        Assert.Same(MenuScene.Lit, setting.music.GetComponent<ONOFF>().on.sprite);

        Relaunch();
        cover = MenuScene.Cover();
        Host.Step();
        // The music turned back on in the second launch shows on the cover in the third, while
        // sound stays off.
        Assert.False(cover.sound.isOn);
        Assert.True(cover.music.isOn);
    }

    [Fact]
    public void HelpButtonsGoToTheirScenes()
    {
        MenuScene.Help();
        Assert.True(Host.RunUntil(() => Shown("Help"), 1));
        Click("Back");
        Assert.True(Reaches("Cover"));

        MenuScene.Help();
        Click("Level");
        Assert.True(Reaches("LevelSelect"));

        MenuScene.Help();
        Click("Garage");
        Assert.True(Reaches("Loading"));
        Assert.Equal("Garage", Loading.loadName);
    }

    [Fact]
    public void CoinsShowTheMoneyWithSeparatorsAndTheShopButtonGoesToTheShop()
    {
        Coins coins = MenuScene.Coins();
        Host.Run(0.1f);
        // The text takes a comma every three digits; 1234567 shows as "1,234,567".
        Assert.Equal("5,000", coins.text.text);

        Main.Sington().GetUserData().money = 1234567;
        // The bar picks up the new amount within 0.6 without any other call.
        Host.Run(0.6f);
        Assert.Equal("1,234,567", coins.text.text);

        Click("Shop");
        Assert.True(Reaches("Shop"));
    }

    [Fact]
    public void TheBackKeyPressedThirtyTimesUnlocksAll()
    {
        Host.RegisterPrefab("ExitGame", () => new GameObject("ExitGame", typeof(ExitGame)));
        Host.Build(() => new GameObject("UnlockAll", typeof(UnlockAll)));
        for (int i = 0; i < 30; i++)
        {
            // Money is checked before each press, so the first 29 presses change nothing.
            Assert.Equal(5000, Money);
            Host.KeyDown(KeyCode.Escape);
            Host.Step();
            Host.KeyUp(KeyCode.Escape);
        }
        Assert.Equal(999999999, Money);
    }

    [Fact]
    public void TheScreenSleepKeeperStaysAcrossScenesAndKeepsTheScreenAwakeInFront()
    {
        Host.RegisterScene("Cover", () => new GameObject("ScreenSleepManager", typeof(ScreenSleepManager)));
        Host.LoadScene("Cover");
        Host.Step();
        GameObject keeper = GameObject.Find("ScreenSleepManager");
        Host.LoadScene("Cover");
        Host.Step();
        // The second load of Cover creates another keeper, yet only one remains, and the first one
        // found survives the reload.
        Assert.Single(Object.FindObjectsOfType<ScreenSleepManager>());
        Assert.NotNull(keeper);

        Host.Message(keeper, "OnApplicationFocus", true);
        // In front the screen never sleeps. Pausing hands back the system setting, resuming
        // restores never-sleep, and quitting hands it back again.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Host.Message(keeper, "OnApplicationPause", true);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        Host.Message(keeper, "OnApplicationPause", false);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Application.Quit();
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    }
}
