/*
 * Builds in code the garage and shop scenes and the prefabs their windows load, so the tests can
 * run them through Host without scene files. Prefabs are registered as factories under the names
 * the game loads, so each load makes a fresh object, and scene components are captured from the
 * closures for the test to use. Build registers the car prefabs before it loads the Garage scene,
 * and GarageTest adds an ad-state reset and a Money shortcut on top of GameTest's fresh launch.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>A fresh launch also starts the engine's ad service afresh.</summary>
public abstract class GarageTest : GameTest
{
    /// <summary>
    /// Runs after GameTest's constructor has restarted Host and reset static fields. Ads start not
    /// ready and with no zones recorded, so a test sees video ads only after setting TestAdReady,
    /// and it counts shownZones from zero.
    /// </summary>
    protected GarageTest()
    {
        Advertisement.TestAdReady = false;
        Advertisement.shownZones.Clear();
    }

    /// <summary>
    /// Reads and writes money on the user data that Main.Sington() returns, so a test can set an
    /// exact balance before a purchase and check the difference after it.
    /// </summary>
    protected static int Money
    {
        get { return Main.Sington().GetUserData().money; }
        set { Main.Sington().GetUserData().money = value; }
    }
}

/// <summary>Builds the scenes and prefabs of the garage, the shop and the purchase panels.</summary>
public static class GarageScene
{
    /// <summary>
    /// The RectTransform makes the object a UI element. SetParent with false keeps its local
    /// position, and a null parent leaves it at the scene root. The added component is returned so
    /// callers can wire its fields.
    /// </summary>
    public static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public static Button Button(string name, UnityAction onClick, Transform parent = null)
    {
        Button button = Ui<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Creates a plain object whose tweenName equals its object name; tests find these by name and
    /// check localScale, such as UpgradeButton2 shrinking to zero at the upgrade cap.
    /// </summary>
    public static UITween Tween(string name)
    {
        UITween tween = new GameObject(name).AddComponent<UITween>();
        tween.tweenName = name;
        return tween;
    }

    /// <summary>
    /// Sets an instance field by name through reflection, including non-public ones such as the
    /// MessageBox buttons; a misspelled name makes GetField return null and the call throw.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>The dialogs and the biller that the code loads, and the scene's SDK, ad loader and window root.</summary>
    public static ZallalinSDK Common()
    {
        // Each factory runs every time the game loads its name, so every dialog or window gets new
        // children rather than sharing one instance.
        Host.RegisterPrefab("Unibill", () => new GameObject("Unibill", typeof(UnibillDemo)));
        Host.RegisterPrefab("Dialog", () =>
        {
            InfoWindowsCtrl dialog = Ui<InfoWindowsCtrl>("Dialog");
            dialog.info = Ui<Text>("Info", dialog.transform);
            dialog.ok = Ui<Button>("OK", dialog.transform).gameObject;
            dialog.yes = Ui<Button>("Yes", dialog.transform).gameObject;
            dialog.no = Ui<Button>("No", dialog.transform).gameObject;
            dialog.priceUnlockButton = Ui<Button>("Price", dialog.transform).gameObject;
            dialog.coinUnlockButton = Ui<Button>("Coin", dialog.transform).gameObject;
            dialog.closeButton = Ui<Button>("Close", dialog.transform).gameObject;
            return dialog.gameObject;
        });
        Host.RegisterPrefab("WatchAdToUnlockItem", () =>
        {
            WatchAdToUnlockItem window = Ui<WatchAdToUnlockItem>("WatchAdToUnlockItem");
            window.info = Ui<Text>("Info", window.transform);
            window.itembuyText = Ui<Text>("Price", window.transform);
            window.buttonimage = Ui<Image>("WatchAd", window.transform);
            // The video tests compare buttonimage.sprite with these two sprites by reference to
            // tell the no-ad state from the ad-ready state.
            window.noad = Resources.Load<Sprite>("NoAd");
            window.havead = Resources.Load<Sprite>("HaveAd");
            return window.gameObject;
        });
        Host.RegisterPrefab("MessageBox", () =>
        {
            MessageBox box = Ui<MessageBox>("MessageBox");
            // Field names are formed from the loop value, so ok gives okButton and okButtonText;
            // each text object is a child of its button.
            foreach (string name in new[] { "ok", "yes", "no" })
            {
                Button button = Ui<Button>(name, box.transform);
                Set(box, name + "Button", button);
                Set(box, name + "ButtonText", Ui<Text>("Text", button.transform));
            }
            Set(box, "cancelButton", Ui<Button>("cancel", box.transform));
            Set(box, "messageText", Ui<Text>("Message", box.transform));
            return box.gameObject;
        });
        Ui<RectTransform>("FWindow");
        new GameObject("AdOnLoad").AddComponent<ShowAdOnLoad>();
        return new GameObject("ZallalinSDK").AddComponent<ZallalinSDK>();
    }

    /// <summary>The show models, car controllers and containers that Garage.Start loads.</summary>
    static void RegisterCarPrefabs()
    {
        // The local car holds this key for both closures. The show model gets a child named
        // Container, which matches the containChildPath that Build sets, and the playable bus gets
        // a controller and a PartyBus carrying that name and three materials.
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
        {
            string car = key;
            Host.RegisterPrefab("ShowBus/" + car, () =>
            {
                GameObject show = new GameObject(car);
                new GameObject("Container").transform.SetParent(show.transform, false);
                return show;
            });
            Host.RegisterPrefab("Bus/" + car, () =>
            {
                GameObject bus = new GameObject(car, typeof(RCCCarControllerV2));
                PartyBus party = bus.AddComponent<PartyBus>();
                party.CarName = car;
                party.body = Resources.Load<Material>("Body");
                party.wheel = Resources.Load<Material>("Wheel");
                party.container = Resources.Load<Material>("Container");
                return bus;
            });
        }
        // The show models trashmaster1 to trashmaster6 all share the object name trashmaster and
        // carry an animator and a Rigidbody, whose constraints Build supplies through
        // trashmasterTargetConstraints.
        for (int i = 1; i <= 6; i++)
        {
            Host.RegisterPrefab("ShowBus/trashmaster" + i, () => new GameObject("trashmaster", typeof(TrashmasterCarAnimator), typeof(Rigidbody)));
        }
    }

    /// <summary>
    /// The list's copyobj is one template item of the given type, and the tests reach the resulting
    /// items by index through itemList. Each item gets one selected frame and no unselected frames,
    /// and the paint test checks selectedFrame[0].enabled.
    /// </summary>
    static ItemListCtrl ItemList(string name, ItemBuyButton.ItemType type)
    {
        ItemListCtrl list = Ui<ItemListCtrl>(name);
        list.plane = Ui<RectTransform>("Plane", list.transform);
        ItemBuyButton item = Ui<ItemBuyButton>("Item", list.transform);
        item.type = type;
        item.paintColor = Ui<Image>("Color", item.transform);
        item.button = Ui<Image>("Button", item.transform);
        item.carlock = Ui<Image>("Lock", item.transform);
        item.needmoney = Ui<Text>("Money", item.transform);
        item.capacityValue = Ui<Text>("Capacity", item.transform);
        item.selectedFrame = new[] { Ui<Image>("Selected", item.transform) };
        item.unSelectFrame = new Image[0];
        list.copyobj = item.gameObject;
        return list;
    }

    /// <summary>
    /// The x of 100 is the pole position for a full bar: with maxSpeed 200, a speed of 70 puts the
    /// target pole at x 35.
    /// </summary>
    static ImageSlot Slot(string name)
    {
        ImageSlot slot = Ui<ImageSlot>(name);
        slot.text = Ui<Text>("Text", slot.transform);
        slot.currentPoleImage = Ui<Image>("CurrentPole", slot.transform);
        slot.targetPoleImage = Ui<Image>("TargetPole", slot.transform);
        slot.targetPoleEndLocalPosition = new Vector3(100, 0, 0);
        return slot;
    }

    /// <summary>The Garage scene: the page, its lists, stats bars, tabs, badges and buttons.</summary>
    public static Garage Build()
    {
        // Car prefabs are registered first because the scene's Garage loads them by name. garage
        // stays null until LoadScene runs the factory, which assigns it.
        RegisterCarPrefabs();
        Garage garage = null;
        Host.RegisterScene("Garage", () =>
        {
            ZallalinSDK sdk = Common();
            garage = new GameObject("Garage").AddComponent<Garage>();
            garage.busSpace = new GameObject("BusSpace").transform;
            garage.containChildPath = "Container";
            garage.trashmasterTargetConstraints = new[] { RigidbodyConstraints.FreezeRotation };
            garage.leftButton = Button("Left", garage.OnLeft).gameObject;
            garage.rightButton = Button("Right", garage.OnRight).gameObject;
            garage.upDateNeedMoney = Ui<Text>("UpgradeMoney");
            garage.carNeedMoney = Ui<Text>("CarMoney");
            Ui<Text>("CarNeedRealMoneyText");
            garage.paints = ItemList("Paints", ItemBuyButton.ItemType.paint);
            garage.wheels = ItemList("Wheels", ItemBuyButton.ItemType.wheel);
            garage.trashmasters = ItemList("Containers", ItemBuyButton.ItemType.container);
            garage.dailyObject = new GameObject("Daily");
            // The three maxima scale the stat bars; for example, speed 70 of maxSpeed 200 places
            // the target pole at 35 of the bar's 100.
            garage.maxSpeed = 200;
            garage.speedImageSlot = Slot("Speed");
            garage.maxHandling = 50;
            garage.handleImageSlot = Slot("Handle");
            garage.maxFullCapacity = 100;
            garage.maxFullCapacityImageSlot = Slot("Capacity");
            foreach (string name in new[] { "CarLock", "UpgradeButton2", "PaintBanner", "WheelBanner", "ContainerBanner", "UpgradeBanner" })
                Tween(name);
            foreach (string tab in new[] { "paint", "wheel", "container", "upgrade" })
            {
                ChangeImage image = Ui<ChangeImage>(tab + "Tab");
                image.TypeName = "Garage";
                image.ImageName = tab;
            }
            Button("Buy", garage.BuyCar);
            Button("Upgrade", garage.OnClickUpdate);
            Button("BuyWithRealMoney", garage.OnRealMoneyBuy);
            // The video upgrade goes through the SDK with garage passed in, and the ad-ready test
            // expects it to raise the truck to level 5.
            Button("UpgradeByVideo", () => sdk.WatchRewardUnityVideoAd(garage));
            Button("Play", garage.Play);
            Button("Back", garage.OnBack);
            // The badge checker watches this garage and toggles the four badge objects by what
            // Money affords, which the badge test checks after a Host.Run.
            GarageUnlockCheck check = new GameObject("Badges").AddComponent<GarageUnlockCheck>();
            check.targetGarage = garage;
            check.paintUnlockAvailable = new GameObject("PaintBadge");
            check.tyreUnlockAvailable = new GameObject("TyreBadge");
            check.upgradeAvailable = new GameObject("UpgradeBadge");
            check.containeAvailable = new GameObject("ContainerBadge");
        });
        Host.LoadScene("Garage");
        Host.Step();
        return garage;
    }

    /// <summary>The Shop scene: three cash packs under the shop, filled from its lists as its menu command does.</summary>
    public static Shop Shop()
    {
        // Unlike Build, Host.Build makes the shop at once, so shop is set by the time this method
        // returns it.
        Shop shop = null;
        Host.Build(() =>
        {
            Common();
            shop = new GameObject("Shop").AddComponent<Shop>();
            for (int i = 0; i < 3; i++)
            {
                BuyCashButton pack = Ui<BuyCashButton>("Pack" + i, shop.transform);
                pack.gameObject.AddComponent<Button>().onClick.AddListener(pack.ClickBuy);
                pack.icon = Ui<Image>("Icon", pack.transform);
                pack.priceText = Ui<Text>("Price", pack.transform);
                pack.coinText = Ui<Text>("Coins", pack.transform);
                pack.tempCoinText = Ui<Text>("Bonus", pack.transform);
                pack.hotMark = new GameObject("Hot");
                pack.hotMark.transform.SetParent(pack.transform, false);
            }
            // The five lists are aligned by index. Pack 1 is CashKey_2 at 1.99 with 50000 coins
            // and a 10000 bonus, and a bonus of 0, as for pack 0, is expected to hide the bonus
            // text.
            shop.itemsPurchaseKey.AddRange(new[] { "CashKey_1", "CashKey_2", "CashKey_3" });
            shop.itemsPurchasePrice.AddRange(new[] { 0.99f, 1.99f, 4.99f });
            shop.itemsSprites.AddRange(new[] { Resources.Load<Sprite>("Cash1"), Resources.Load<Sprite>("Cash2"), Resources.Load<Sprite>("Cash3") });
            shop.itemsAddCoinCount.AddRange(new[] { 20000, 50000, 150000 });
            shop.itemsTempAddCoinCount.AddRange(new[] { 0, 10000, 50000 });
            // GetCashButtons runs before FillInfos, so the packs are collected into cashButtons
            // before they are filled from the lists.
            shop.GetCashButtons();
            shop.FillInfos();
        });
        return shop;
    }
}
