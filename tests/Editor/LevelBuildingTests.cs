/*
 * Tests for the editor-time level tools. EditorMenu.Run looks up a method marked [ContextMenu]
 * with the given item text, searching the component's base types too, invokes it and rethrows
 * whatever it threw. Each test builds a small hierarchy, often with components disabled so that
 * only the menu commands act, and runs commands in sequence. It then checks the lists, names,
 * positions and materials they leave. Later commands read state saved by earlier ones, such as
 * SaveInfo before InstantiateLevel, or GetRendererList before RandomSkip.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelBuildingTests : GameTest
{
    /// <summary>
    /// Compares by the length of the difference, so an error up to 0.001 spread over all three axes
    /// passes. The message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + " but was " + actual);
    }

    /// <summary>
    /// The local position is set after parenting, so it is relative to the new parent. A null
    /// parent leaves the object at the root, and the default position is zero.
    /// </summary>
    static T Part<T>(Transform parent, string name, Vector3 localPosition = default(Vector3)) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go.AddComponent<T>();
    }

    [Fact]
    public void LevelMapAndTrashcanCreatorCommandsListGroundAndFillTheTrashPoints()
    {
        Host.RegisterPrefab("TrashPoint", () => new GameObject("TrashPoint", typeof(TrashMakerPoint)));
        // The returned prefab object is configured after registration but before any command
        // instantiates it.
        GameObject can = Host.RegisterPrefab("Trashcan", () => new GameObject("Trashcan", typeof(TrashcanConnectInfo), typeof(TrashcanControl)));
        TrashcanConnectInfo canInfo = can.GetComponent<TrashcanConnectInfo>();
        canInfo.targetTranscan = can.GetComponent<TrashcanControl>();
        // Edit mode: the trashcans' play-mode scripts do not run.
        canInfo.enabled = canInfo.targetTranscan.enabled = false;

        LevelMap map = null;
        TrashcanCreator creator = null;
        TrashcanBarrier barrier = null;
        TrashRandom random = null;
        Host.Build(() =>
        {
            GameObject floor = new GameObject("Floor", typeof(BoxCollider));
            floor.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
            floor.transform.position = new Vector3(0, -0.5f, 0);

            map = new GameObject("DayMap").AddComponent<LevelMap>();
            // A mask of 1 holds only layer 0, which the floor is on. The floor box is 1 thick and
            // centred at y -0.5, so its top, where points are dropped, is at y 0.
            map.groundLayer = 1;
            map.trashPointPrefab = ((GameObject)Resources.Load("TrashPoint")).GetComponent<TrashMakerPoint>();
            Transform north = Part<Transform>(map.transform, "Points_North");
            Part<TrashMakerPoint>(north, "N1");
            Part<TrashMakerPoint>(north, "N2");
            Part<TrashMakerPoint>(Part<Transform>(map.transform, "Yard"), "Y1");
            Part<ParkArea>(Part<Transform>(map.transform, "Factory"), "Bay").enabled = false;

            creator = new GameObject("Level1").AddComponent<TrashcanCreator>();
            creator.enabled = false;
            creator.currentLevelMap = map;
            creator.trashcanLoader = creator.gameObject.AddComponent<TrashcanLoader>();
            creator.trashcanLoader.trashcanPrefabs.Add(canInfo);
            Part<Transform>(creator.transform, "CarStartPoint");
            Part<ParkArea>(creator.transform, "ParkArea").enabled = false;
            Part<TrashMakerPoint>(creator.transform, "TP1", new Vector3(3, 4, 3));
            Part<TrashMakerPoint>(creator.transform, "TP2", new Vector3(6, 2, 6));

            barrier = new GameObject("Barrier").AddComponent<TrashcanBarrier>();
            barrier.canCap = Part<Transform>(barrier.transform, "Cap");
            barrier.trashes = new List<GameObject>();
            random = new GameObject("TrashRandom").AddComponent<TrashRandom>();
            random.trashTypes = new List<GameObject>();
            Part<Transform>(random.transform, "Bottle");
            Part<Transform>(random.transform, "Box");
        });

        EditorMenu.Run(map, "GetTrashPointList");
        // Trash points are listed in hierarchy order, N1 and N2 under Points_North and then Y1
        // under Yard.
        Assert.Equal(new[] { "N1", "N2", "Y1" }, map.trashPointList.Select(p => p.name));
        EditorMenu.Run(map, "GetTrashFactoryParkAreaList");
        Assert.Equal(new[] { "Bay" }, map.trashFactoryParkAreaList.Select(p => p.name));
        // Only the points whose parent's name holds the key are added, after the ones listed.
        map.root = map.transform;
        map.parentKeyStr = "Points";
        EditorMenu.Run(map, "SearchChildrenTrashPointList");
        // The key Points matches only Points_North, so N1 and N2 are appended again. Duplicates
        // are kept.
        Assert.Equal(new[] { "N1", "N2", "Y1", "N1", "N2" }, map.trashPointList.Select(p => p.name));

        // With no trashcans yet, the level's own points are listed and put on the ground.
        EditorMenu.Run(creator, "SaveInfo");
        Assert.Equal("CarStartPoint", creator.carStartPoint.name);
        Assert.Equal(new[] { "ParkArea" }, creator.trashFactoryTargetParkArea.Select(p => p.name));
        Assert.Equal(new[] { "TP1", "TP2" }, creator.availableTrashPointList.Select(p => p.name));
        // TP2 at local (6, 2, 6) drops to the floor top, giving (6, 0, 6).
        Near(new Vector3(6, 0, 6), creator.availableTrashPointList[1].transform.position);

        EditorMenu.Run(creator, "InstantiateLevel");
        TrashcanControl[] cans = creator.GetComponentsInChildren<TrashcanControl>();
        // Trashcans are named Trashcan followed by a four-digit index, and each one stands on its
        // point's grounded position.
        Assert.Equal(new[] { "Trashcan0000", "Trashcan0001" }, cans.Select(c => c.name));
        Near(new Vector3(6, 0, 6), cans[1].transform.position);

        // The designer drags a trashcan; saving again moves its point under it, on the ground.
        cans[1].transform.position = new Vector3(10, 3, 10);
        EditorMenu.Run(creator, "SaveInfo");
        // A second SaveInfo with trashcans present rebuilds the points from them, renamed
        // TrashPoint0000 onward. The dragged can at (10, 3, 10) gives a point at (10, 0, 10).
        Assert.Equal(new[] { "TrashPoint0000", "TrashPoint0001" }, creator.availableTrashPointList.Select(p => p.name));
        Near(new Vector3(10, 0, 10), creator.availableTrashPointList[1].transform.position);

        EditorMenu.Run(creator, "ClearLevel");
        // A step runs before the check so that objects removed by ClearLevel are gone by then.
        Host.Step();
        Assert.Empty(creator.GetComponentsInChildren<TrashcanControl>());

        barrier.canCap.localRotation = Quaternion.Euler(0, 30, 0);
        // The closed rotation is captured from the cap's current 30 degrees on y. Setting open and
        // then closed applies 90 and then 30 again.
        EditorMenu.Run(barrier, "GetCloseCanCapRotation");
        barrier.openCanCapRotation = new Vector3(0, 90, 0);
        EditorMenu.Run(barrier, "SetOpenCanCapRotation");
        Near(new Vector3(0, 90, 0), barrier.canCap.localRotation.eulerAngles);
        EditorMenu.Run(barrier, "SetCloseCanCapRotation");
        Near(new Vector3(0, 30, 0), barrier.canCap.localRotation.eulerAngles);

        // trashTypes is filled from the children's names in order.
        EditorMenu.Run(random, "AddTrashTypes");
        Assert.Equal(new[] { "Bottle", "Box" }, random.trashTypes.Select(t => t.name));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PlacementHelpersBuildPlaceAndListTheLevelObjects()
    {
        Host.RegisterPrefab("CarTriggerPoint", () => new GameObject("CarTriggerPoint", typeof(CreatCarTrigger)));
        GameObject house = Host.RegisterPrefab("House", () => new GameObject("House"));
        GameObject lamp = Host.RegisterPrefab("Lamp", () => new GameObject("Lamp"));
        // The lamp prefab has scale 2 and the old lamp scale 3. With ignoreLocalScale the
        // replacement keeps the prefab's 2.
        lamp.transform.localScale = new Vector3(2, 2, 2);
        Material grey = EditorMenu.NewMaterial("Grey"), glass = EditorMenu.NewMaterial("Glass"), red = EditorMenu.NewMaterial("Red");

        LevelCreator levelCreator = null;
        CreateCarParkPosition parking = null;
        EasyTrafficSystem traffic = null;
        SceneObjectPrefabReplace oldLamp = null;
        ComponentSearch search = null;
        RandomSkin skin = null;
        RoadPoint first = null, second = null, third = null;
        Transform props = null;
        Host.Build(() =>
        {
            levelCreator = new GameObject("LevelCreator").AddComponent<LevelCreator>();
            levelCreator.startpoint = new GameObject("Start").transform;
            // Six missions stand at x 0, 10, 20, 30, 40 and 50, all on the root.
            levelCreator.missionlist = Enumerable.Range(0, 6).Select(i => Part<Transform>(null, "Mission" + i, new Vector3(i * 10, 0, 0)).gameObject).ToList();
            levelCreator.finallist = Enumerable.Range(0, 2).Select(i => Part<Transform>(null, "Final" + i).gameObject).ToList();

            parking = new GameObject("Parking").AddComponent<CreateCarParkPosition>();
            parking.autoGenerate.Add(new AutoCreatePosition());
            parking.createObjectes.Add(house);
            parking.CurrentRecoverPos.Add(Part<Transform>(parking.transform, "Slot0", new Vector3(1, 0, 2)));
            parking.CurrentRecoverPos.Add(Part<Transform>(parking.transform, "Slot1", new Vector3(4, 0, 2)));
            // SelectPos pairs with the recover slots, so only Slot1 at (4, 0, 2) gets an object.
            parking.SelectPos.AddRange(new[] { false, true });

            traffic = new GameObject("Traffic").AddComponent<EasyTrafficSystem>();
            Transform road = Part<FluffyUnderware.Curvy.CurvySpline>(traffic.transform, "Road").transform;
            Part<FluffyUnderware.Curvy.CurvySplineSegment>(road, "CP0");
            // The road runs 25 units along z, so points every 10 units fall at 0, 10 and 20. The
            // last two lie between CP1 and nothing further, and both target CP1.
            Part<FluffyUnderware.Curvy.CurvySplineSegment>(road, "CP1", new Vector3(0, 0, 25));

            props = new GameObject("Props").transform;
            Part<Replace>(props, "Placeholder", new Vector3(3, 5, 4)).replaceObj = house;
            Part<Transform>(props, "Bench");
            oldLamp = Part<SceneObjectPrefabReplace>(props, "OldLamp", new Vector3(1, 0, 3));
            oldLamp.transform.localScale = new Vector3(3, 3, 3);
            oldLamp.targetPrefab = lamp;
            oldLamp.usePrefabName = oldLamp.ignoreLocalScale = true;

            search = new GameObject("Search").AddComponent<ComponentSearch>();
            search.targetRoot = new GameObject[0];
            skin = new GameObject("Bus").AddComponent<RandomSkin>();
            skin.sourceMaterial = grey;
            skin.targetMaterialList.Add(red);
            Part<MeshFilter>(skin.transform, "Body").gameObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { grey, glass };

            first = Part<RoadPoint>(null, "Point1");
            second = Part<RoadPoint>(null, "Point2");
            second.gameObject.AddComponent<BoxCollider>();
            third = second.next = Part<RoadPoint>(null, "Point3");
        });
        // Replace ran on load: the placeholder's copy sits at ground height under the same parent.
        Transform copy = props.Find("House(Clone)");
        Near(new Vector3(3, 0, 4), copy.position);

        // Positions and references are copied before the command, since CreatLevel destroys
        // objects and a destroyed object compares equal to null.
        List<Vector3> spots = levelCreator.missionlist.Select(m => m.transform.position).ToList();
        List<GameObject> missions = new List<GameObject>(levelCreator.missionlist);
        List<GameObject> finals = new List<GameObject>(levelCreator.finallist);
        EditorMenu.Run(levelCreator, "CreatLevel");
        // CreatLevel keeps 4 of the 6 missions and 1 of the 2 finals. The start point ends 2.5
        // above the spot of one of the removed missions.
        Assert.Equal(4, missions.Count(m => m != null));
        Assert.Equal(1, finals.Count(f => f != null));
        Vector3 start = levelCreator.startpoint.position - new Vector3(0, 2.5f, 0);
        Assert.Contains(spots.IndexOf(start), Enumerable.Range(0, 6).Where(i => missions[i] == null));

        // Menu items are matched by their exact text, including these non-Latin names.
        EditorMenu.Run(parking, "记录点");
        Assert.Equal(new[] { new Vector3(1, 0, 2), new Vector3(4, 0, 2) }, parking.autoGenerate[0].positionInfo);
        EditorMenu.Run(parking, "创建物体");
        // Only the selected slot yields an object. It is parented to the parking object at the
        // slot's local position.
        GameObject car = parking.autoGenerate[0].CreatePosition.Single();
        Assert.Same(parking.transform, car.transform.parent);
        Near(new Vector3(4, 0, 2), car.transform.localPosition);
        EditorMenu.Run(parking, "清空");
        // Unity's == reports true for a destroyed object, which is how the created car is shown to
        // be removed.
        Assert.True(car == null);
        Assert.Empty(parking.autoGenerate[0].CreatePosition);

        // A trigger point every 10 units along the road, facing along it; running it again replaces them.
        EditorMenu.Run(traffic, "CreatPoint");
        // Running the command twice still leaves three points, so the second run replaces the
        // first run's points.
        EditorMenu.Run(traffic, "CreatPoint");
        CreatCarTrigger[] points = traffic.GetComponentsInChildren<CreatCarTrigger>();
        Assert.Equal(new[] { 0f, 10f, 20f }, points.Select(p => p.transform.position.z));
        Assert.All(points, p => Assert.Same(traffic, p.rootSystem));
        Near(Vector3.forward, points[1].transform.forward);
        Assert.Equal(new[] { "CP0", "CP1", "CP1" }, points.Select(p => p.target.name));

        EditorMenu.Run(oldLamp, "ReplaceWithPrefab");
        // The new lamp takes the old lamp's sibling index 2, after Placeholder and Bench.
        Transform newLamp = props.GetChild(2);
        Assert.Equal("Lamp", newLamp.name);
        Near(new Vector3(1, 0, 3), newLamp.localPosition);
        Near(new Vector3(2, 2, 2), newLamp.localScale);
        Assert.True(oldLamp == null);

        EditorMenu.Run(search, "GetObjectList");
        Assert.Equal(new[] { "Body" }, search.targetObjectList.Select(g => g.name));

        EditorMenu.Run(skin, "GetRendererList");
        EditorMenu.Run(skin, "RandomSkip");
        // In Body's slots the grey source becomes red, and glass stays where it is.
        Assert.Equal(new[] { red, glass }, skin.targetRendererList.Single().sharedMaterials);
        // Later swaps replace the material applied last.
        skin.randomMaterial = grey;
        EditorMenu.Run(skin, "ReplaceWithRandomMaterial");
        // ReplaceWithRandomMaterial swaps red, the material applied last, for grey; it does not
        // look for the original grey.
        Assert.Equal(new[] { grey, glass }, skin.targetRendererList.Single().sharedMaterials);

        MatrixMakerFactory factory = new GameObject("Maker").AddComponent<MatrixMakerFactory>();
        // Reset renames the object after its component type.
        factory.Reset();
        Assert.Equal("MatrixMakerFactory", factory.name);
        factory.targetLayerMask = 1;
        new GameObject("Wall", typeof(BoxCollider)).transform.position = new Vector3(0, 0, 50);
        // The wall is a unit box at z 50, spanning 49.5 to 50.5. With argument 1, a point 0.7 past
        // its face is refused and a point 1.5 past is accepted.
        Assert.False(factory.ISPositionCanPutAInstance(new Vector3(0, 0, 51.2f), 1));
        Assert.True(factory.ISPositionCanPutAInstance(new Vector3(0, 0, 52), 1));

        // A point without a next takes over the touched point's next and removes it.
        Host.Message(first.gameObject, "OnTriggerEnter", second.GetComponent<Collider>());
        // first has no next, so touching second gives it second's next, which is third. second is
        // destroyed by the following step.
        Assert.Same(third, first.next);
        Host.Step();
        Assert.True(second == null);
        // The placeholder replaced on load no longer exists under Props.
        Assert.Null(props.Find("Placeholder"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ViewAndColorToolsFillAndReportTheirValues()
    {
        // In free mode the game rule's Awake only registers itself, as a scene in the editor would hold it.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        SpecialCameraView views = null;
        Transform firstView = null;
        Host.Build(() =>
        {
            CarParkGameRule rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
            rule.clearTrashActionCameraViewName = "Clear";
            rule.collectTrashActionCameraViewName = "Collect";
            rule.connectTrashcanActionCameraviewName = "Connect";
            rule.firstCameraViewName = "First";
            views = new GameObject("Views").AddComponent<SpecialCameraView>();
            firstView = Part<Transform>(views.transform, "FirstView");
            views.specialViewList.Add(new SpecialView { viewName = "First", targetTransform = firstView });
        });
        EditorMenu.Run(views, "FillSpecialView");
        // FillSpecialView keeps the existing First entry with its transform. It appends the rule's
        // other view names in order, each with a null transform.
        Assert.Equal(new[] { "First", "Clear", "Collect", "Connect" }, views.specialViewList.Select(v => v.viewName));
        Assert.Same(firstView, views.specialViewList[0].targetTransform);
        Assert.Null(views.specialViewList[3].targetTransform);

        ColorShow show = new GameObject("ColorShow").AddComponent<ColorShow>();
        show.targetTexture = new Texture2D(2, 2);
        show.targetTexture.SetPixel(0, 0, new Color32(200, 10, 10, 255));
        show.targetTexture.SetPixel(1, 0, new Color32(10, 200, 10, 255));
        show.targetTexture.SetPixel(0, 1, new Color32(10, 10, 200, 255));
        show.targetTexture.SetPixel(1, 1, new Color32(100, 100, 100, 255));
        // On the 2 x 2 texture the red, green and blue pixels each lead the list for their own
        // channel, and maxR ends with 3 entries.
        EditorMenu.Run(show, "UpdateValue");
        Assert.Equal(3, show.maxR.Count);
        Assert.Equal(new Vector3(200, 10, 10), show.maxR[0].colorRGBValue);
        Assert.Equal(new Vector3(10, 200, 10), show.maxG[0].colorRGBValue);
        Assert.Equal(new Vector3(10, 10, 200), show.maxB[0].colorRGBValue);

        GetColorData colorData = new GameObject("ColorData").AddComponent<GetColorData>();
        colorData.nowColor = new Color(1, 0.5f, 0);
        EditorMenu.Run(colorData, "获取颜色");
        // Channels are scaled to 0..255 with the fraction dropped: 0.5 x 255 = 127.5 becomes 127,
        // and alpha 1 becomes 255.
        Assert.Equal("255,127,0,255", colorData.colordata);

        // The slot runs through the hues bottom to top; the square runs saturation by brightness.
        ColorSlot slot = new GameObject("ColorSlot").AddComponent<ColorSlot>();
        EditorMenu.Run(slot, "GetSlotTexture");
        // One row per degree of hue. Row 120 is pure green and row 240 pure blue, whatever the
        // column.
        Assert.Equal(new Color32(0, 255, 0, 255), (Color32)slot.slotTexture.GetPixel(5, 120));
        Assert.Equal(new Color32(0, 0, 255, 255), (Color32)slot.slotTexture.GetPixel(0, 240));
        EditorMenu.Run(slot, "GetColorTexture");
        // x runs saturation and y runs brightness. Top right (255, 255) is pure red for hue 0, top
        // left is white with no saturation, and the bottom row is black.
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)slot.colorTexture.GetPixel(255, 255));
        Assert.Equal(new Color32(255, 255, 255, 255), (Color32)slot.colorTexture.GetPixel(0, 255));
        Assert.Equal(new Color32(0, 0, 0, 255), (Color32)slot.colorTexture.GetPixel(255, 0));

        // A typed hue runs to 359 and stays on a grey; each hue redraws the same square.
        slot.hInputField = new GameObject("Hue").AddComponent<InputField>();
        slot.colorTextureImage = new GameObject("Square").AddComponent<Image>();
        slot.ColorValue = new Color32(255, 0, 0, 255);
        slot.hInputField.text = "300";
        slot.SetH(slot.hInputField);
        // SetH reads the hue from the input field's text.
        Assert.Equal(300, slot.h);
        Texture2D square = slot.colorTexture;
        Sprite sprite = slot.colorTextureImage.sprite;
        slot.ColorValue = new Color32(128, 128, 128, 255);
        slot.hInputField.text = "200";
        // With a grey ColorValue the typed 200 stays in the field. The square is redrawn into the
        // same Texture2D and shown through the same Sprite rather than replaced.
        slot.SetH(slot.hInputField);
        Assert.Equal("200", slot.hInputField.text);
        Assert.Same(square, slot.colorTexture);
        Assert.Same(sprite, slot.colorTextureImage.sprite);
        Assert.Empty(Host.Exceptions);
    }
}
