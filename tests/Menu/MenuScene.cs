/*
 * MenuTest gives the menu tests helpers that find objects by name, read money and scale, save
 * prefs and relaunch. MenuScene builds each menu screen from empty GameObjects with the components
 * wired by hand. Screens that are scenes are registered with Host.RegisterScene and loaded with
 * Host.LoadScene, while single panels are built inside Host.Build. The tests look up objects such
 * as "Play", "Setting" or "Level_14" by the names given here, so renaming an object here breaks
 * Click, Shown and the GameObject.Find calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>A fresh launch of the menu side; the billing stand-in stays unpaid.</summary>
public abstract class MenuTest : GameTest
{
    protected MenuTest()
    {
        // Runs before each test, so a Buy click never pays. The unpaid endless-mode test relies on
        // this.
        Unibiller.TestPayNextPurchase = false;
    }

    protected static void Click(string name)
    {
        // GameObject.Find returns only active objects, so the named object must exist and be
        // active when clicked.
        ExecuteEvents.Execute(GameObject.Find(name), new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    protected static int Money
    {
        // A fresh launch starts with 5000, as the tests assert.
        get { return Main.Sington().GetUserData().money; }
    }

    protected static bool Shown(string tween)
    {
        // Shown and Hidden only check the end states of a tween built by Tween; a panel partway
        // through scaling counts as neither.
        return GameObject.Find(tween).transform.localScale == Vector3.one;
    }

    protected static bool Hidden(string tween)
    {
        return GameObject.Find(tween).transform.localScale == Vector3.zero;
    }

    protected static bool Reaches(string scene)
    {
        // Returns true once the loaded level has the given name, within a run limit of 3.
        return Host.RunUntil(() => Application.loadedLevelName == scene, 3);
    }

    /// <summary>Unity writes the prefs when the player quits; the next launch reads them.</summary>
    protected static void Relaunch()
    {
        // Prefs are saved before the restart, so the next launch reads what this one wrote.
        PlayerPrefs.Save();
        Host.Restart();
    }

    /// <summary>The player's won stars, three a level from level 1 (the rest on the next level).</summary>
    protected static void SetStars(int total)
    {
        // SetStars(20) gives levels 1 to 6 three stars each and level 7 the last two; SetStars(21)
        // fills seven levels.
        for (int level = 1; total > 0; level++, total -= 3)
            Main.Sington().GetNowLevelData(level).nowStars = Mathf.Min(3, total);
    }
}

/// <summary>Builds the menu scenes: Cover, Help, the settings panel, the daily bonus window, the coins
/// bar, LevelSelect and the control-scheme panel with the in-game HUD.</summary>
public static class MenuScene
{
    /// <summary>
    /// Lit and Dark hold identical blank textures and differ only as objects, so the tests tell
    /// them apart with Assert.Same.
    /// </summary>
    public static readonly Sprite Lit = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
    public static readonly Sprite Dark = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);

    public static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps local position and scale as they are; a null parent leaves the
        // object at the scene root.
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public static Button Button(string name, params UnityAction[] onClick)
    {
        Button button = Ui<Button>(name);
        // Listeners are added in the order given, so ControlChoice's buttons call the choice panel
        // before the pictures.
        foreach (UnityAction call in onClick)
            button.onClick.AddListener(call);
        return button;
    }

    /// <summary>A named panel, hidden (scale zero) until shown.</summary>
    public static UITween Tween(string name)
    {
        UITween tween = Ui<UITween>(name);
        // The tween name equals the object name, so the same string serves both the tween and
        // GameObject.Find in Shown and Hidden.
        tween.tweenName = name;
        tween.transform.localScale = Vector3.zero;
        return tween;
    }

    static GameObject[] Objects(string name, int count)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
            list[i] = new GameObject(name + (i + 1));
        return list;
    }

    /// <summary>An on/off toggle with its ONOFF images: the lit image is the state it is in.</summary>
    static Toggle Toggle(string name, UnityAction<bool> onChange)
    {
        Toggle toggle = Ui<Toggle>(name);
        toggle.onValueChanged.AddListener(onChange);
        ONOFF onoff = toggle.gameObject.AddComponent<ONOFF>();
        onoff.on = Ui<Image>(name + "On", toggle.transform);
        onoff.off = Ui<Image>(name + "Off", toggle.transform);
        // Both images use Lit when active and Dark when not. A toggle switched off therefore shows
        // Dark on its on image and Lit on its off image, as the sound test asserts.
        onoff.onActivateSprite = onoff.offActivateSprite = Lit;
        onoff.onNoActivateSprite = onoff.offNoActivateSprite = Dark;
        return toggle;
    }

    public static Cover Cover()
    {
        // Registered before the scene loads, so a request for the prefab named "Unibill" yields an
        // object carrying UnibillDemo.
        Host.RegisterPrefab("Unibill", () => new GameObject("Unibill", typeof(UnibillDemo)));
        Host.RegisterScene("Cover", () =>
        {
            new GameObject("ZallalinSDK", typeof(ZallalinSDK));
            // Each panel starts hidden at scale zero; the cover tests wait for these names to
            // reach scale one.
            foreach (string panel in new[] { "Cover", "Setting", "FreeModePanel", "StarFull", "Tip1", "Tip2" })
                Tween(panel);
            Cover cover = Ui<Cover>("CoverUI");
            // The cover takes arrays; each holds a single text or slot here, and the tests read
            // element 0.
            cover.DestStar = new[] { Ui<Text>("DestStar") };
            cover.NowStar = new[] { Ui<Text>("NowStar") };
            ImageSlot slot = Ui<ImageSlot>("StarSlot");
            slot.currentImage = Ui<Image>("StarSlotFill", slot.transform);
            cover.starStateSlot = new[] { slot };
            cover.freeModeFriceText = Ui<Text>("Price");
            cover.LockFreemodeImage = new GameObject("LockFreemode");
            cover.nomalFreemodeImage = new GameObject("NormalFreemode");
            cover.sound = Toggle("Sound", cover.OnSound);
            cover.music = Toggle("Music", cover.OnMusic);
            Button("Play", cover.OnPlayer);
            Button("ProMode", cover.OnProMode);
            Button("EndlessMode", cover.OnFreeMode);
            Button("SettingButton", cover.OnSetting);
            Button("CloseSetting", cover.OnCloseSetting);
            Button("Buy", cover.OnRealMoneyBuy);
            Button("CloseFreeModePanel", cover.HideFreePanel);
            Ui<Image>("StarBar").gameObject.AddComponent<SetStarSchedule>();
            new GameObject("Tips", typeof(TipCtrl));
            ScrollInfo scroll = Ui<ScrollInfo>("MenuInfo");
            // The scroll's root is its own RectTransform rather than a separate one.
            scroll.root = scroll.GetComponent<RectTransform>();
            scroll.infoScrollTween = new[] { Tween("Info1"), Tween("Info2") };
        });
        Host.LoadScene("Cover");
        // The cover exists only after LoadScene has run the registered builder, so it is looked up
        // afterwards.
        return Object.FindObjectOfType<Cover>();
    }

    /// <summary>The settings panel of the other scenes, with its sound and music toggles.</summary>
    public static SoundSetting SoundSetting()
    {
        SoundSetting setting = null;
        // A C# lambda cannot assign to a caller's variable by return, so the local is set inside
        // the callback and read after Build.
        Host.Build(() =>
        {
            setting = Ui<SoundSetting>("SoundSetting");
            setting.sound = Toggle("Sound", setting.OnSound);
            setting.music = Toggle("Music", setting.OnMusic);
        });
        return setting;
    }

    public static void Help()
    {
        Host.RegisterScene("Help", () =>
        {
            // The scene's Help tween starts hidden; the help test waits for it to reach scale one.
            Tween("Help");
            HelpUI help = Ui<HelpUI>("HelpUI");
            Button("Back", help.OnBack);
            Button("Level", help.OnLevel);
            Button("Garage", help.OnGarage);
        });
        Host.LoadScene("Help");
    }

    public static DailyBonusCtrl DailyBonus()
    {
        DailyBonusCtrl daily = null;
        Host.Build(() =>
        {
            daily = Ui<DailyBonusCtrl>("DailyBonus");
            daily.closeButton = Button("Close", daily.Close).gameObject;
            daily.list = new DayItem[5];
            for (int i = 0; i < daily.list.Length; i++)
            {
                DayItem item = Ui<DayItem>("Day" + (i + 1), daily.transform);
                item.day = Ui<Text>("DayText", item.transform);
                item.todayimage = Ui<Image>("Today", item.transform).gameObject;
                item.image = Ui<Image>("Coin", item.transform);
                item.money = Ui<Text>("Money", item.transform);
                item.hasImage = Ui<Image>("Got", item.transform);
                // Every day starts without its got image; the window enables it for each day paid
                // so far.
                item.hasImage.enabled = false;
                // Day 1 pays 100 and day 5 pays 500.
                item.coins = 100 * (i + 1);
                daily.list[i] = item;
            }
        });
        return daily;
    }

    public static Coins Coins()
    {
        Coins coins = null;
        Host.Build(() =>
        {
            coins = Ui<Coins>("Coins");
            coins.text = Ui<Text>("CoinsText", coins.transform);
            // The shop button is created at the root, not under the coins bar.
            Button("Shop", coins.OnShop);
        });
        return coins;
    }

    public static ImageNumberFont NumberFont(Transform parent, int slots = 2)
    {
        ImageNumberFont font = Ui<ImageNumberFont>("Number", parent);
        font.fontData = ScriptableObject.CreateInstance<ImageNumberFontData>();
        // Ten sprites are added, so fontChars index i is the sprite for digit i.
        for (int i = 0; i < 10; i++)
            font.fontData.fontChars.Add(new ImageNumberFontChar { source = Sprite.Create(new Texture2D(8, 16), new Rect(0, 0, 8, 16), Vector2.zero) });
        // The default of two slots covers the forty level numbers; the leading-zero test asks for
        // three.
        font.elements = new GameObject[slots];
        font.elementImages = new Image[slots];
        for (int i = 0; i < slots; i++)
        {
            font.elements[i] = Ui<LayoutElement>("Element" + (i + 1), font.transform).gameObject;
            font.elementImages[i] = Ui<Image>("Digit", font.elements[i].transform);
        }
        return font;
    }

    public static void LevelSelect()
    {
        Host.RegisterScene("LevelSelect", () =>
        {
            RectTransform content = Ui<Image>("Content").rectTransform;
            // This icon is the template that LevelListMaker copies; the grid test shows it gone
            // and numbered copies in its place.
            LevelIcon icon = Ui<LevelIcon>("Level", content);
            icon.levelText = Ui<Text>("LevelText", icon.transform);
            icon.levelNumberText = NumberFont(icon.transform);
            icon.lockimage = Ui<Image>("Lock", icon.transform);
            icon.star = Ui<Image>("Stars", icon.transform);
            icon.stars = new[] { Ui<Image>("Star1", icon.star.transform), Ui<Image>("Star2", icon.star.transform), Ui<Image>("Star3", icon.star.transform) };
            icon.lightStar = Lit;
            icon.darkStar = Dark;
            LevelListMaker maker = Ui<LevelListMaker>("LevelListMaker");
            maker.copyLevel = icon.gameObject;
            maker.pagebg = Ui<Image>("PageBg", content).gameObject;
            SelectType1 pages = Ui<SelectType1>("Pages");
            pages.rectTransfrom = content;
            DotsControl dots = Ui<DotsControl>("Dots");
            dots.pageSelect = pages;
            // Four dots, one per page of ten icons.
            dots.dots = new Image[4];
            for (int i = 0; i < dots.dots.Length; i++)
                dots.dots[i] = Ui<Image>("Dot", dots.transform);
            dots.lightDotSprite = Lit;
            dots.darkDotSprite = Dark;
            PagePoint1 points = Ui<PagePoint1>("PagePoints");
            points.selector = pages;
            points.choosePoint = Lit;
            points.noChoosePoint = Dark;
            LevelSelect select = Ui<LevelSelect>("LevelSelect");
            select.maker = maker;
            select.pageSelect = pages;
            select.ShowNeedNum = Ui<Text>("NeedStars");
            FreeModHit hit = Ui<FreeModHit>("FreeModHit");
            hit.hitText = Ui<Text>("HitText", hit.transform);
            Button("Back", select.Back);
            Button("EndlessMode", select.ClickFreeModButton);
        });
        Host.LoadScene("LevelSelect");
    }

    /// <summary>The in-game HUD with its three control schemes, and the pause menu's scheme panel. The
    /// game rule sits on an inactive object: the HUD only reads its time and the truck's speed.</summary>
    public static CarParkUICtrl Hud()
    {
        CarParkUICtrl hud = null;
        Host.Build(() =>
        {
            GameObject ruleObject = new GameObject("GameRule");
            ruleObject.SetActive(false);
            CarParkGameRule rule = ruleObject.AddComponent<CarParkGameRule>();
            // The truck controller sits on the same inactive object as the rule.
            rule.userCar = ruleObject.AddComponent<RCCCarControllerV2>();
            hud = Ui<CarParkUICtrl>("HUD");
            hud.gameRule = rule;
            hud.gameTimeText = Ui<Text>("Time", hud.transform);
            hud.carSpeedText = Ui<Text>("Speed", hud.transform);
            hud.blackmask = new GameObject("BlackMask");
            // One object per scheme, named Ctrl1 to Ctrl3, indexed 0 to 2 like the saved scheme.
            hud.ctrls = Objects("Ctrl", 3);
        });
        return hud;
    }

    public static CtrlChoose ControlChoice(out CarControlUI pictures)
    {
        CtrlChoose choose = null;
        CarControlUI ui = null;
        Host.Build(() =>
        {
            choose = Ui<CtrlChoose>("CtrlChoose");
            choose.yess = Objects("Yes", 3);
            choose.firstSetControlType = new GameObject("FirstSetControlType");
            choose.hasSetControlType = new GameObject("HasSetControlType");
            ui = Ui<CarControlUI>("SchemePictures");
            ui.contrls = Objects("Picture", 3);
            // Each scheme button updates the choice panel's marks first, then the scheme pictures.
            Button("Scheme1", choose.Choose1, ui.ChangeTo1);
            Button("Scheme2", choose.Choose2, ui.ChangeTo2);
            Button("Scheme3", choose.Choose3, ui.ChangeTo3);
        });
        // C# forbids using an out parameter inside a lambda, so the picture panel goes through a
        // local and is copied out after Build.
        pictures = ui;
        return choose;
    }
}
