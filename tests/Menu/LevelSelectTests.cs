/*
 * Checks the LevelSelect scene. The scene clones one level icon template into forty numbered icons
 * laid out on 1280-wide pages, and a left swipe turns the page, with the dots and page points
 * following. The file also checks the digit-sprite number font and the endless-mode hint. It
 * checks that clicking a level sets the level number and loads the game, and that the
 * control-scheme panel saves its choice and updates the HUD.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : MenuTest
{
    /// <summary>
    /// Clones are named by zero-based index, so Icon(1) shows level 2 and Icon(14) is level 15.
    /// </summary>
    static LevelIcon Icon(int index)
    {
        return GameObject.Find("Level_" + index).GetComponent<LevelIcon>();
    }

    [Fact]
    public void TheGridListsTheNormalLevelsOnPagesThatASwipeTurns()
    {
        SetStars(5);
        MenuScene.LevelSelect();
        Host.Step();
        Host.Step();
        // After two steps the template "Level" no longer exists under that name, and the clones
        // run from Level_0 to Level_39, forty icons.
        Assert.Null(GameObject.Find("Level"));
        Assert.NotNull(GameObject.Find("Level_39"));
        Assert.Null(GameObject.Find("Level_40"));
        // SetStars(5) gives five won stars against the 21 shown as needed.
        Assert.Equal("5/21", GameObject.Find("NeedStars").GetComponent<Text>().text);
        Assert.Equal(3 * 1280f, GameObject.Find("PageBg_3").GetComponent<RectTransform>().anchoredPosition.x);
        // Icon(10) starts the second page at x = 1280, so each page holds ten icons. Forty icons
        // make the four pages asserted below.
        Assert.Equal(1280f, Icon(10).GetComponent<RectTransform>().anchoredPosition.x);

        LevelIcon second = Icon(1);
        Assert.False(second.islock);
        Assert.False(second.lockimage.enabled);
        Assert.Equal("2", second.levelText.text);
        // SetStars(5) gives level 1 three stars and level 2 two stars, so Icon(1), which is level
        // 2, has Star2 lit and Star3 dark.
        Assert.Same(MenuScene.Lit, second.stars[1].sprite);
        Assert.Same(MenuScene.Dark, second.stars[2].sprite);
        ImageNumberFont number = Icon(11).levelNumberText;
        // Icon(11) shows level 12, so its two slots hold the sprites for digits 1 and 2; fontChars
        // is indexed by digit.
        Assert.Same(number.fontData.fontChars[1].source, number.elementImages[0].sprite);
        Assert.Same(number.fontData.fontChars[2].source, number.elementImages[1].sprite);
        // Level 2 needs one digit, so the left slot of the two is hidden.
        Assert.False(Icon(1).levelNumberText.elements[0].activeSelf);

        SelectType1 pages = Object.FindObjectOfType<SelectType1>();
        Assert.Equal(4, pages.maxPage);
        // A drag with delta x = -100 moves left, which turns the grid to the next page.
        PointerEventData swipe = new PointerEventData(EventSystem.current) { delta = new Vector2(-100, 0), dragging = true };
        ExecuteEvents.Execute(pages.gameObject, swipe, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(pages.gameObject, swipe, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(pages.gameObject, swipe, ExecuteEvents.endDragHandler);
        Host.Run(2);

        Assert.Equal(1, pages.nowPage);
        // Page 1 sits one page width (1280) to the left, checked at zero decimal places.
        Assert.Equal(-1280f, pages.rectTransfrom.anchoredPosition.x, 0);
        Image[] dots = Object.FindObjectOfType<DotsControl>().dots;
        Assert.Same(MenuScene.Dark, dots[0].sprite);
        Assert.Same(MenuScene.Lit, dots[1].sprite);
        Assert.Same(MenuScene.Lit, GameObject.Find("point1").GetComponent<Image>().sprite);
        Assert.Same(MenuScene.Dark, GameObject.Find("point0").GetComponent<Image>().sprite);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ARightAlignedNumberHidesItsLeadingZeros()
    {
        ImageNumberFont font = null;
        Host.Build(() => font = MenuScene.NumberFont(null, 3));
        font.SetText("07");
        // With three slots, "07" is right aligned into slots 1 and 2, leaving slot 0 empty. Its
        // leading zero in slot 1 is hidden too, so only slot 2, the 7, stays active.
        Assert.False(font.elements[0].activeSelf);
        Assert.False(font.elements[1].activeSelf);
        Assert.True(font.elements[2].activeSelf);
    }

    [Fact]
    public void ALevelClickLoadsItAndBackAndTheEndlessButtonWork()
    {
        MenuScene.LevelSelect();
        Host.Step();
        // With no stars won, the endless-mode button only shows a hint, which hides again within
        // the 2.1 run.
        Click("EndlessMode");
        Text hit = Object.FindObjectOfType<FreeModHit>().hitText;
        Assert.True(hit.gameObject.activeSelf);
        Assert.Contains("won't be unlocked", hit.text);
        Host.Run(2.1f);
        Assert.False(hit.gameObject.activeSelf);

        // The list is cleared so the Contains check below can only see the level click's sound.
        MasterAudio.playedSounds.Clear();
        // The icon's button calls OnClick (the stand-in's Instantiate does not re-aim a copied
        // button's listener at the copy, so the test makes that call).
        Icon(14).OnClick();
        Assert.Equal(15, Main.Sington().GetUserData().nowlevel);
        Assert.Contains("Menu_Click01", MasterAudio.playedSounds);
        Assert.True(Reaches("Loading"));
        Assert.Equal("ingame", Loading.loadName);

        MenuScene.LevelSelect();
        Host.Step();
        // Level 15 sits on the second page (icons 10 to 19), so the reopened grid starts on page
        // 1.
        Assert.Equal(1, Object.FindObjectOfType<SelectType1>().nowPage);
        Click("Back");
        Assert.True(Reaches("Loading"));
        Assert.Equal("Garage", Loading.loadName);
    }

    [Fact]
    public void TheNextLevelHintHidesWhileTheNextLevelIsUnlocked()
    {
        GameObject hint = null;
        Host.Build(() => hint = new GameObject("NextLevelLocked", typeof(NextLevelIsUnlock)));
        Host.Step();
        // With fresh save data, the hint object is inactive after one step.
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void ChoosingASchemeSavesItAndTheHudShowsIt()
    {
        CarParkUICtrl hud = MenuScene.Hud();
        CarControlUI pictures;
        CtrlChoose choose = MenuScene.ControlChoice(out pictures);
        Host.Step();
        Assert.True(choose.firstSetControlType.activeSelf);
        Assert.False(choose.hasSetControlType.activeSelf);
        // With no scheme saved, GetButtonType(-1) gives 0 and the HUD shows the first scheme.
        Assert.Equal(0, CtrlChoose.GetButtonType(-1));
        Assert.True(hud.ctrls[0].activeSelf);

        // Scheme buttons are numbered from 1 and their objects from 0, so Scheme3 selects index 2
        // on the choice panel, the pictures and the HUD at once.
        Click("Scheme3");
        Assert.Equal(2, CtrlChoose.GetButtonType(-1));
        Assert.True(choose.yess[2].activeSelf && !choose.yess[0].activeSelf);
        Assert.True(pictures.contrls[2].activeSelf && !pictures.contrls[0].activeSelf);
        Assert.True(hud.ctrls[2].activeSelf && !hud.ctrls[0].activeSelf);

        Click("Scheme2");
        Assert.True(hud.ctrls[1].activeSelf && !hud.ctrls[2].activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASavedSchemeIsShownAtTheNextLaunchAndOneBeyondTheLastShowsTheLast()
    {
        PlayerPrefs.SetInt("CtrlType", 1);
        CarParkUICtrl hud = MenuScene.Hud();
        CarControlUI pictures;
        CtrlChoose choose = MenuScene.ControlChoice(out pictures);
        Host.Step();
        Assert.True(choose.hasSetControlType.activeSelf);
        Assert.True(choose.yess[1].activeSelf);
        Assert.True(hud.ctrls[1].activeSelf);

        Relaunch();
        // A saved value of 3 lies past the last index, 2, and the HUD still shows ctrls[2].
        PlayerPrefs.SetInt("CtrlType", 3);
        hud = MenuScene.Hud();
        Host.Step();
        Assert.True(hud.ctrls[2].activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
