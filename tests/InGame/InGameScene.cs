/*
 * Assembles the in-game scene in code for the tests. Build registers factories with Host for each
 * prefab the scene loads and for the scene itself, then loads it. The scene factory runs Create on
 * the instance Build returns, wiring the camera, game rule, canvas UI, minimap, mission bar and
 * tip widgets to each other. The static builders produce the prefab roots. The helper methods add
 * named children, so that lookups such as Find("Chassis/ContainerPosition") and
 * GameObject.Find("Star3") resolve. One TrashcanLoader, created at registration, is captured by
 * both the level factory and Create, so the level and the rule share it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The "ingame" scene as its scene file holds it, and the prefabs its code loads: "Level/Level&lt;n&gt;",
/// the truck "Bus/car1" with its container "Bus/trashmaster1", "ParkInfo", the "TipLevel*" tips and
/// "Unibill" (which the ad SDK loads at its launch).
/// Build registers them, loads the scene and returns its main objects. Their Start runs on the next frame,
/// that of the level, truck and container they instantiate one frame later (level 1's reverse intro too).
/// </summary>
public class InGameScene
{
    public CarParkGameRule Rule;
    public CarParkUICtrl Ui;
    public MissionInfo Mission;
    public Button ClearTrashButton, NextLevelButton, LevelSelectButton, MenuButton, GarageButton, ResetButton;
    public Text FreeHitText, AddMoneyText;

    public TrashmasterBehaviourControl Trashmaster { get { return Rule.trashmasterAnimator.trashmaster; } }
    public Transform Truck { get { return Rule.userCar.transform; } }
    public TrashcanCreator Level { get { return Rule.levelTrashcanCreator; } }

    /// <summary>
    /// The player plays level (the story level, or the endless mode's level when ModeInfo is in free
    /// mode). factory gives the level a factory park area; every trashcan of the loader weighs canWeight.
    /// </summary>
    public static InGameScene Build(int level, bool factory = false, float canWeight = 10)
    {
        // Car() sets its layer through LayerMask.NameToLayer("PlayerCar"), so the name must be
        // registered before the car prefab is built. The Contains check keeps repeated Builds in
        // one process from adding it twice.
        if (!Host.LayerNames.Contains("PlayerCar"))
            Host.LayerNames.Add("PlayerCar");
        Main.Sington().GetUserData().nowlevel = level;

        // Assets that the prefabs and the scene refer to (Unity keeps them outside Resources).
        TrashcanLoader loader = Host.RegisterPrefab("Assets/Trashcans", () =>
        {
            TrashcanLoader l = new GameObject("Trashcans").AddComponent<TrashcanLoader>();
            // The list holds a single prefab, so any can the loader spawns comes from this one and
            // carries canWeight.
            l.trashcanPrefabs.Add(Trashcan(canWeight));
            return l.gameObject;
        }).GetComponent<TrashcanLoader>();
        // The area is registered whether or not factory is set. LevelPrefab uses it only as the
        // map's prefab and as the signal to place a park area of its own.
        ParkArea factoryArea = Host.RegisterPrefab("Assets/FactoryParkArea", () => FactoryParkArea().gameObject).GetComponent<ParkArea>();

        // The level is built only when Host instantiates it. The closure captures level, loader
        // and the chosen area at this call.
        Host.RegisterPrefab("Level/Level" + level, () => LevelPrefab(level, loader, factory ? factoryArea : null));
        Host.RegisterPrefab("Bus/car1", Car);
        Host.RegisterPrefab("Bus/trashmaster1", Container);
        Host.RegisterPrefab("ParkInfo", ParkInfo);
        Host.RegisterPrefab("Unibill", () => new GameObject("Unibill", typeof(UnibillDemo)));
        // The tips are bare objects; the tests only look for their "(Clone)" by name.
        foreach (string tip in new[] { "TipLevel1", "TipLevel2", "TipLevel2_2", "TipLevel3", "TipLevel3_2" })
            Host.RegisterPrefab(tip, () => new GameObject());

        // The instance is created before the scene is loaded because the scene factory fills this
        // object's fields. The returned reference therefore exposes Rule, Ui and the buttons set
        // in Create.
        InGameScene scene = new InGameScene();
        Host.RegisterScene("ingame", () => scene.Create(loader));
        Host.LoadScene("ingame");
        return scene;
    }

    void Create(TrashcanLoader loader)
    {
        // The ad SDK lives from the launch on; its own first-use creation runs once per process only.
        new GameObject("ZallalinSDK", typeof(ZallalinSDK));
        SmoothFollow follow = new GameObject("Main Camera").AddComponent<SmoothFollow>();
        Transform anchor = Child("AnchorPoint", follow.transform).transform;
        // These two names must stay in step with Rule.cameraList and firstCameraViewName below,
        // which refer to the same views by name.
        follow.cameraList = new List<SmoothFollowData> { new SmoothFollowData { name = "Camera1" }, new SmoothFollowData { name = "Camera2" } };

        Rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
        Rule.followCamera = follow;
        Rule.cameraNormalParent = anchor;
        Rule.cameraTransform = Child("Camera", anchor).transform;
        Rule.cameraList = new[] { "Camera1", "Camera2" };
        Rule.firstCameraViewName = "Camera1";
        Rule.collectTrashActionCameraViewName = "CollectView";
        Rule.clearTrashActionCameraViewName = "ClearView";
        Rule.connectTrashcanActionCameraviewName = "ConnectView";
        Rule.trashcanLoader = loader;
        // The mask 1 << 0 = 1 selects only layer 0, the layer every new GameObject gets. The
        // level's Ground collider keeps that layer.
        Rule.groundLayer = 1 << 0;

        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        Ui = canvas.gameObject.AddComponent<CarParkUICtrl>();
        // The rule and the UI hold each other, so both links are set before either's Start runs.
        Ui.gameRule = Rule;
        Rule.uiCtrl = Ui;
        Ui.gameTimeText = NewText("Time", canvas);
        Ui.bestTime = NewText("BestTime", canvas);
        Ui.carSpeedText = NewText("Speed", canvas);
        Ui.infoText = NewText("Info", canvas);
        Ui.blackmask = Child("BlackMask", canvas);
        Ui.ctrls = new[] { Child("Ctrl", canvas) };
        // The button is stored both on the UI and on this object so tests can click it. Its
        // listener calls the rule's ClearTrashButtonClick.
        ClearTrashButton = Ui.clearTrashButton = NewButton("ClearTrash", canvas, Rule.ClearTrashButtonClick);
        Ui.pause = Panel("Pause", canvas);
        Ui.win = Panel("win", canvas);
        Ui.fail = Panel("Fail", canvas);
        // The bonus texts and the navigation buttons are children of the win panel, so they hide
        // and show with it.
        Transform win = Ui.win.transform;
        Ui.starBonue = NewText("StarBonus", win);
        Ui.timeBonus = NewText("TimeBonus", win);
        Ui.totalBonus = NewText("TotalBonus", win);
        Ui.starInfo = NewText("StarInfo", win);
        Ui.starInfoPrice = NewText("StarInfoPrice", win);
        Ui.timeInfo = NewText("TimeInfo", win);
        Ui.timeInfoPrice = NewText("TimeInfoPrice", win);
        NextLevelButton = NewButton("NextLevel", win, Rule.OnNextLevel);
        LevelSelectButton = NewButton("LevelSelect", win, Rule.OnLevelSelect);
        MenuButton = NewButton("Menu", win, Rule.OnMenu);
        GarageButton = NewButton("Garage", win, Rule.OnGarage);
        // Reset lives on the fail panel and is reachable only once that panel shows.
        ResetButton = NewButton("Reset", Ui.fail.transform, Rule.OnReset);
        // All three panels start inactive. Tests detect a win or a failure by waiting for their
        // activeSelf.
        foreach (GameObject panel in new[] { Ui.pause, Ui.win, Ui.fail })
            panel.SetActive(false);
        // Each panel's tween name equals its object name. Panel leaves these active, so
        // GameObject.Find can reach them, for example "Star3" in the win test.
        foreach (string name in new[] { "ShowInfo", "winOver", "Star1", "Star2", "Star3", "BestStar1", "BestStar2", "BestStar3", "FreeHideAnim", "ToBuyNewCar", "RateOver" })
            Panel(name, canvas);

        MiniMap map = Child("MiniMap", canvas, typeof(RectTransform)).AddComponent<MiniMap>();
        map.points = new List<MiniMapPoint>();
        map.map = Child("Map", map.transform, typeof(RectTransform)).GetComponent<RectTransform>();
        // The limits are in the order Top, Bottom, Left, Right. All four sit at the map's origin
        // because Child keeps a zero local position.
        map.limits = new[] { Child("Top", map.transform).transform, Child("Bottom", map.transform).transform, Child("Left", map.transform).transform, Child("Right", map.transform).transform };
        Ui.gameMap = map;

        Mission = Child("Mission", canvas).AddComponent<MissionInfo>();
        Mission.infoText = NewText("Count", Mission.transform);
        // Each slot has its own child Text. Tests read the truck slot's text, for example "0/40t".
        Mission.missionImageSlot = Slot("MissionBar", Mission.transform);
        Mission.trashMasterImageSlot = Slot("TruckBar", Mission.transform);
        Rule.levelMissionInfo = Mission;
        MenuTipInfo tips = Rule.trashmasterCapacityTips = Child("CapacityTips", canvas).AddComponent<MenuTipInfo>();
        tips.infoTextMesh = NewText("Text", tips.transform);
        tips.infoTween = tips.gameObject.AddComponent<UITween>();
        // Each message list gets exactly one entry, so whichever entry the rule takes is the
        // string the capacity-tip test compares.
        Rule.emptyTrashmasterCurrentTrashWeightList.Add("The truck is empty");
        Rule.timeToClearTrashStrList.Add("Time to unload");
        Rule.notEnoughSpaceToColloceNextTrashcanStrList.Add("Not enough space");

        GameObject black = Child("BlackScreen", canvas);
        black.AddComponent<Image>();
        black.AddComponent<UITween>();
        black.AddComponent<BlackScreen>();

        FreeModHit hit = Child("FreeModHit", canvas).AddComponent<FreeModHit>();
        // The hit text is exposed so the endless and star tests can read messages such as "mission
        // complete  +1500!".
        FreeHitText = hit.hitText = NewText("Text", hit.transform);
        UITextAddAnimation add = Child("AddMoney", canvas).AddComponent<UITextAddAnimation>();
        add.textanim = add.gameObject.AddComponent<UITween>();
        AddMoneyText = add.showtext = NewText("Text", add.transform);
    }

    /// <summary>
    /// Builds a level root carrying a TrashcanCreator, a start point, a day map, six trash points,
    /// an optional factory bay, a ground and two failure triggers.
    /// </summary>
    static GameObject LevelPrefab(int level, TrashcanLoader loader, ParkArea factoryArea)
    {
        GameObject root = new GameObject("Level" + level);
        TrashcanCreator creator = root.AddComponent<TrashcanCreator>();
        creator.trashcanLoader = loader;
        creator.carStartPoint = Child("CarStartPoint", root.transform).transform;
        // This point sits 3 units behind the root. The first test expects the truck at (0, 0, -3)
        // after level 1's opening reverse.
        Child("TargetbackwardPoint", root.transform).transform.localPosition = new Vector3(0, 0, -3);
        creator.currentLevelMap = Child("DayMap", root.transform).AddComponent<LevelMap>();
        creator.currentLevelMap.trashFactoryParkAreaPrefab = factoryArea;
        // Point i sits at (10 * i, 0, 20), so the six points run from x = 0 to x = 50 along one
        // row.
        for (int i = 0; i < 6; i++)
        {
            TrashMakerPoint point = Child("TrashPoint" + i, root.transform).AddComponent<TrashMakerPoint>();
            point.transform.localPosition = new Vector3(10 * i, 0, 20);
            point.trashcanBarrier = Child("Barrier", point.transform).AddComponent<TrashcanBarrier>();
            // The barrier's cap is the barrier's own transform; no separate cap object is made.
            point.trashcanBarrier.canCap = point.trashcanBarrier.transform;
            point.trashcanBarrier.trashes = new List<GameObject>();
            creator.availableTrashPointList.Add(point);
        }
        // When factoryArea is set, a fresh FactoryParkArea is built and placed at (-20, 0, 0)
        // under the root. The registered instance only serves as the map's prefab.
        if (factoryArea != null)
        {
            ParkArea place = FactoryParkArea();
            place.transform.SetParent(root.transform, false);
            place.transform.localPosition = new Vector3(-20, 0, 0);
            creator.trashFactoryTargetParkArea.Add(place);
        }
        BoxCollider ground = Child("Ground", root.transform).AddComponent<BoxCollider>();
        // The box is 1 unit thick and centred at y = -0.5, so its top face lies at y = 0. Its size
        // of 200 spans -100 to 100 in x and z.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(200, 1, 200);
        // Tests reach these triggers through Find("DeadZone") and Find("DeathHole") on the level's
        // transform, so these names matter.
        Trigger("DeadZone", root.transform).AddComponent<DeadZone>().transform.localPosition = new Vector3(50, 0, 50);
        Trigger("DeathHole", root.transform).AddComponent<DeathTrigger>().transform.localPosition = new Vector3(-50, 0, 50);
        return root;
    }

    static TrashcanConnectInfo Trashcan(float weight)
    {
        TrashcanConnectInfo info = new GameObject("Trashcan").AddComponent<TrashcanConnectInfo>();
        info.trashcanMiniMapPoint = info.gameObject.AddComponent<MiniMapPoint>();
        info.trashcanConnectArrow = Child("Arrow", info.transform).AddComponent<ConnectArrow>();
        info.trashcanConnectArrow.root = info.trashcanConnectArrow.transform;
        // DriveTo finds this trigger by the name "Touch" and sends it OnTriggerEnter.
        Trigger("Touch", info.transform).AddComponent<TouchTrashcanAutoStart>().trashcan = info;

        // The Rigidbody is created together with the object, so the GetComponent<Rigidbody> below
        // finds it.
        GameObject can = Child("Can", info.transform, typeof(Rigidbody));
        TrashcanControl control = info.targetTranscan = can.AddComponent<TrashcanControl>();
        control.trashWeight = weight;
        control.trashcanConnectInfo = info;
        control.arrowPosition = info.trashcanConnectArrow.transform;
        control.canCapHingeJointTempParent = Child("Cap", can.transform).transform;
        control.trashcanTriggerTransform = can.transform;
        control.trashes = new List<GameObject> { Child("Trash", can.transform) };
        // The single trash piece starts hidden.
        control.trashes[0].SetActive(false);
        info.TrashcanRigidbody = can.AddComponent<TrashcanAutoDrop>();
        info.TrashcanRigidbody.trashrigi = can.GetComponent<Rigidbody>();
        info.TrashcanRigidbody.collider = Child("Collider", can.transform, typeof(BoxCollider));
        return info;
    }

    static ParkArea FactoryParkArea()
    {
        ParkArea area = new GameObject("FactoryParkArea").AddComponent<ParkArea>();
        // The message name is a plain string, so it must match the receiver's method name exactly.
        area.ParkCompleteSendMessge = "ClearTrash";
        area.center = Trigger("Center", area.transform).AddComponent<ParkTriger>();
        // Four side triggers surround the centre trigger. The crooked-bay test enters Sides[0]
        // before the centre.
        area.Sides = new ParkTriger[4];
        for (int i = 0; i < 4; i++)
            area.Sides[i] = Trigger("Side" + i, area.transform).AddComponent<ParkTriger>();
        area.parkareashow = Child("Show", area.transform);
        TransferMatrix matrix = Child("Matrix", area.transform).AddComponent<TransferMatrix>();
        matrix.targetParkArea = area;
        matrix.tempMatrix = matrix.transform;
        matrix.normalScale = Vector3.one;
        // Only y changes: the target scale doubles the height while x and z stay at 1.
        matrix.targetScale = new Vector3(1, 2, 1);
        TrashRandom trash = Child("TrashRandom", area.transform).AddComponent<TrashRandom>();
        trash.trashTypes = new List<GameObject> { Child("Trash", trash.transform) };
        // The trash starts hidden; the unload test expects it active after the delivery.
        trash.trashTypes[0].SetActive(false);
        return area;
    }

    static GameObject Car()
    {
        GameObject car = new GameObject("car1", typeof(Rigidbody), typeof(BoxCollider));
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<VehiclePositionAiControl>();
        car.AddComponent<SpecialCameraView>();
        car.layer = LayerMask.NameToLayer("PlayerCar");
        // The container prefab is found under this nested path, and the first test looks for
        // "Chassis/ContainerPosition/trashmaster1(Clone)".
        Child("ContainerPosition", Child("Chassis", car.transform).transform);
        Child("ParkCube", car.transform, typeof(BoxCollider));
        // DriveTo passes this collider to the can's Touch trigger, while the bay tests use
        // ParkCube.
        Child("TrashTrigger", car.transform, typeof(BoxCollider)).tag = "TrashTrigger";
        return car;
    }

    static GameObject Container()
    {
        GameObject box = new GameObject("trashmaster1");
        TrashmasterBehaviourControl control = box.AddComponent<TrashmasterBehaviourControl>();
        box.AddComponent<TrashmasterCarAnimator>();
        // Six offsets, all 1.
        control.carsMoveOffsetValue = new float[] { 1, 1, 1, 1, 1, 1 };
        control.carMoveDuration = 0.2f;
        control.keepInOpeningDuration = 0.5f;
        control.adjustTrashCanDuration = 0.1f;
        control.maxTrashcanConnectOffset = 1;
        control.connectedTrashcanParentTransform = Child("TrashcanParent", box.transform).transform;
        // Collected cans hang 3 units behind the container. DriveTo aligns a can with this point.
        control.connectedTrashcanParentTransform.localPosition = new Vector3(0, 0, -3);

        // One hydraulic arm moved out (+1) and back (-1) by every action.
        HydraulicItem arm = Child("Arm", box.transform).AddComponent<HydraulicItem>();
        arm.itemSupportRoot = arm.transform;
        arm.xAxis = true;
        arm.subJointItem = new List<JointItemConfigure>();
        arm.connectedItems = new JointItem[0];
        // Each call builds a new configure, so no two action lists share an instance. targetLimit
        // (0, 1) and 0.1 s are the same for every move.
        Func<int, JointItemConfigure> move = direction => new JointItemConfigure { item = arm, targetLimit = new Vector2(0, 1), targetDirection = direction, targetTime = 0.1f };
        // Hitting the clamp plays out and then back, in that order.
        control.repeatedlyHitCapClamp.AddRange(new[] { move(1), move(-1) });
        control.openArcShaped.Add(move(1));
        control.closeArcShaped.Add(move(-1));
        control.closeCapClamp.Add(move(-1));
        control.openContainer.Add(move(1));
        control.closeContainer.Add(move(-1));
        return box;
    }

    static GameObject ParkInfo()
    {
        ParkInfo info = new GameObject("ParkInfo", typeof(RectTransform)).AddComponent<ParkInfo>();
        // The cast holds because the object is created with a RectTransform.
        info.root = (RectTransform)info.transform;
        info.bar = Child("Bar", info.transform).AddComponent<Image>();
        // Index 0 is the park icon and index 1 the trashcan icon.
        info.parkTypes = new[] { Child("Park", info.transform).AddComponent<Image>(), Child("Trashcan", info.transform).AddComponent<Image>() };
        return info.gameObject;
    }

    /// <summary>
    /// The components are passed to the constructor, so they exist before the parent is set.
    /// SetParent with worldPositionStays false leaves the child at the parent's origin.
    /// </summary>
    static GameObject Child(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Trigger(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        // Every trigger is a bare box collider marked isTrigger. Tests fire it by message rather
        // than by physics.
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static Text NewText(string name, Transform parent)
    {
        return Child(name, parent).AddComponent<Text>();
    }

    static Button NewButton(string name, Transform parent, UnityAction click)
    {
        Button button = Child(name, parent).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// The tween is named after the object, so one string serves both object lookups and tween
    /// lookups.
    /// </summary>
    static GameObject Panel(string tweenName, Transform parent)
    {
        GameObject panel = Child(tweenName, parent);
        panel.AddComponent<UITween>().tweenName = tweenName;
        return panel;
    }

    static ImageSlot Slot(string name, Transform parent)
    {
        ImageSlot slot = Child(name, parent).AddComponent<ImageSlot>();
        // The slot's text is a child named "Text".
        slot.text = NewText("Text", slot.transform);
        return slot;
    }
}
