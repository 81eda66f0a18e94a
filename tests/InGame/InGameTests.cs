/*
 * Exercises the built in-game scene through Host: building it, stepping frames, running until a
 * condition holds, sending trigger messages, clicking buttons, and checking the rule, the UI, the
 * mission and the saved user data. StartLevel, DriveTo and Collect chain together. Collect moves
 * the truck over a can, fires the can's Touch trigger with the truck's TrashTrigger, then waits
 * for the collect to finish. Most tests call Step twice after Build so the scene's objects and
 * then the instantiated level, truck and container have started. The endless-mode and star tests
 * also set shared singletons and player prefs before the level begins.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InGameTests : GameTest
{
    // Starts the level and waits for the truck to be the player's (level 1 opens with its reverse).
    static InGameScene StartLevel(int level, bool factory = false, float canWeight = 10)
    {
        InGameScene scene = InGameScene.Build(level, factory, canWeight);
        // The first frame starts the scene's objects. The second starts the level, truck and
        // container they instantiate.
        Host.Step();
        Host.Step();
        // The test fails if control is not handed over within the limit, as happens when level 1's
        // reverse never ends.
        Assert.True(Host.RunUntil(() => scene.Rule.userCar.canControl, 5));
        return scene;
    }

    // The player drives the truck's clamp over the trashcan and stays there.
    static void DriveTo(InGameScene scene, TrashcanConnectInfo can)
    {
        // Only x and z of the gap are applied, so the truck keeps its height. For example, a can
        // 10 to the right and 23 ahead of the clamp point moves the truck by (10, 0, 23). The
        // clamp point moves too, because the container rides under the truck.
        Vector3 offset = can.targetTranscan.transform.position - scene.Trashmaster.connectedTrashcanParentTransform.position;
        scene.Truck.position += new Vector3(offset.x, 0, offset.z);
        // No physics contact happens; the trigger message is delivered directly with the truck's
        // TrashTrigger collider.
        Host.Message(can.transform.Find("Touch").gameObject, "OnTriggerEnter", scene.Truck.Find("TrashTrigger").GetComponent<Collider>());
    }

    static void Collect(InGameScene scene, TrashcanConnectInfo can)
    {
        DriveTo(scene, can);
        // Both conditions must hold, so the next collect doesn't start while the container is
        // still in its collecting state.
        Assert.True(Host.RunUntil(() => can.targetTranscan.HasClear && !scene.Trashmaster.inCollectingTrashState, 10));
    }

    static float Load(InGameScene scene)
    {
        return scene.Mission.trashmasterCurrentTrashWeightValue;
    }

    [Fact]
    public void StartingAStoryLevelPlacesTheTruckStartsTheTimerAndFillsTheHud()
    {
        InGameScene scene = InGameScene.Build(1);
        Host.Step();
        Host.Step();

        // Instantiated objects carry Unity's "(Clone)" suffix on their names.
        Assert.Equal("Level1(Clone)", scene.Level.name);
        Assert.NotNull(scene.Truck.Find("Chassis/ContainerPosition/trashmaster1(Clone)"));
        Assert.Equal("01:59", scene.Ui.gameTimeText.text);
        Assert.Equal("01:00", scene.Ui.bestTime.text);
        Assert.Equal("0/40t", scene.Mission.trashMasterImageSlot.text.text);
        Assert.Equal(30, scene.Mission.missionTargetValue);
        Assert.Equal(2, scene.Level.showedTrashcanInfo.Count);

        // Level 1 opens with the truck reversing into its bay, then the first tip.
        Assert.False(scene.Rule.userCar.canControl);
        Assert.True(Host.RunUntil(() => scene.Rule.userCar.canControl, 5));
        Assert.Equal(new Vector3(0, 0, -3), scene.Truck.position);
        Assert.NotNull(GameObject.Find("TipLevel1(Clone)"));
        Assert.Same(scene.Trashmaster, scene.Mission.carTarget);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CollectingATrashcanMovesItsWeightOntoTheTruckAndTheNextWaveFollows()
    {
        InGameScene scene = StartLevel(1);
        TrashcanConnectInfo first = scene.Level.showedTrashcanInfo[0];

        Collect(scene, first);
        Host.Step();

        // The default canWeight is 10, so one can brings the load to 10 of the 40-tonne capacity.
        Assert.Equal(10, Load(scene));
        Assert.Equal("10/40t", scene.Mission.trashMasterImageSlot.text.text);
        Assert.False(first.trashcanConnectArrow.gameObject.activeSelf);
        Assert.True(scene.Rule.userCar.canControl);
        // The count stays at 2 after the first collect and rises to 3 after the second.
        Assert.Equal(2, scene.Level.showedTrashcanInfo.Count);

        Collect(scene, scene.Level.showedTrashcanInfo[1]);

        Assert.Equal(20, Load(scene));
        Assert.Equal(3, scene.Level.showedTrashcanInfo.Count);
        Assert.False(scene.Rule.hasWin);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void UnloadingAtTheFactoryMovesTheLoadToTheMission()
    {
        InGameScene scene = InGameScene.Build(2, factory: true);
        Host.Step();
        Host.Step();
        // Level 2 begins with the truck already carrying 40.
        Assert.Equal(40, Load(scene));
        ParkArea area = Object.FindObjectsOfType<ParkArea>().Single();

        scene.Truck.position = area.transform.position;
        // Parking is simulated by placing the truck on the area and messaging the centre trigger
        // with ParkCube.
        Host.Message(area.center.gameObject, "OnTriggerEnter", scene.Truck.Find("ParkCube").GetComponent<Collider>());
        Assert.True(Host.RunUntil(() => scene.ClearTrashButton.gameObject.activeSelf, 3));
        Click(scene.ClearTrashButton);

        // The button hides as soon as it is clicked, before the unload finishes.
        Assert.False(scene.ClearTrashButton.gameObject.activeSelf);
        Assert.True(Host.RunUntil(() => scene.Rule.hasWin, 10));
        Host.Step();
        Assert.Equal("40/40t", scene.Mission.missionImageSlot.text.text);
        Assert.Equal(0, Load(scene));
        Assert.True(area.GetComponentInChildren<TrashRandom>().trashTypes[0].activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PlayingALevelToItsTargetWinsStarsCoinsAndTheNextLevel()
    {
        InGameScene scene = StartLevel(1, canWeight: 30);

        Collect(scene, scene.Level.showedTrashcanInfo[0]);

        Assert.True(scene.Rule.hasWin);
        // The win stops the game clock by setting the time scale to 0.
        Assert.Equal(0, TimeManager.scale);
        float time = scene.Rule.time;
        Assert.True(Host.RunUntil(() => scene.Ui.win.activeSelf, 3));
        Host.Run(3);
        Main main = Main.Sington();
        // The reward is 5000 starting money, plus 110 per star for 3 new stars, plus the truncated
        // double of the time left. For example, time = 100.4 gives 5000 + 330 + 200 = 5530.
        Assert.Equal(5000 + 3 * 110 + (int)(time * 2), main.GetUserData().money);
        Assert.Equal(3, main.GetNowLevelData(1).nowStars);
        Assert.True(main.GetNowLevelData(2).isunlcok);
        Assert.Equal("330", scene.Ui.starBonue.text);
        Assert.Equal("x3", scene.Ui.starInfo.text);
        Assert.Equal(Vector3.one, GameObject.Find("Star3").transform.localScale);

        // Each click checks only the scene name recorded in Loading.loadName.
        Click(scene.NextLevelButton);

        Assert.Equal(2, main.GetUserData().nowlevel);
        Assert.Equal("Garage", Loading.loadName);
        Click(scene.LevelSelectButton);
        Assert.Equal("LevelSelect", Loading.loadName);
        Click(scene.MenuButton);
        Assert.Equal("Cover", Loading.loadName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RunningOutOfTimeFailsAndResetReloadsTheLevel()
    {
        InGameScene scene = StartLevel(1);

        // The limit of 125 exceeds level 1's starting "01:59", so the clock runs out inside it.
        Assert.True(Host.RunUntil(() => scene.Ui.fail.activeSelf, 125));
        Assert.Equal("Time Out!", scene.Ui.infoText.text);
        Assert.Equal("00:12", scene.Ui.bestTime.text);
        Assert.Equal(0, TimeManager.scale);

        // Reset goes through a "Loading" scene, which has to be registered before the click. Its
        // Loading object needs its tips and car rect.
        Host.RegisterScene("Loading", () =>
        {
            Loading loading = new GameObject("Loading").AddComponent<Loading>();
            loading.tips = new[] { new GameObject("Tip1"), new GameObject("Tip2") };
            loading.carTrasnform = new GameObject("Car", typeof(RectTransform)).GetComponent<RectTransform>();
        });
        Click(scene.ResetButton);
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Loading", 5));
        // The reload first passes through Loading and then returns to ingame.
        Assert.True(Host.RunUntil(() => Application.loadedLevelName == "ingame", 10));
        Host.Step();

        Assert.False(scene.Rule.isFail);
        Assert.True(scene.Rule.time > 119);
        Assert.Equal(1, TimeManager.scale);
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData("DeadZone", "ParkCube")]
    [InlineData("DeathHole", "")]
    public void DrivingIntoADeadZoneOrADeathHoleFails(string zone, string truckPart)
    {
        InGameScene scene = StartLevel(1);
        // An empty part name uses the truck's root BoxCollider; the dead zone test passes ParkCube
        // instead.
        Collider part = (truckPart == "" ? scene.Truck : scene.Truck.Find(truckPart)).GetComponent<Collider>();

        Host.Message(scene.Level.transform.Find(zone).gameObject, "OnTriggerEnter", part);

        Assert.True(Host.RunUntil(() => scene.Ui.fail.activeSelf, 2));
        Assert.True(scene.Rule.isFail);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnEndlessMissionAdds1500AndTheNextRandomLevelFollows()
    {
        // The game was launched before, and the cover's endless button was chosen.
        ModeInfo mode = ModeInfo.GetSington();
        Host.Step();
        PlayerPrefs.SetInt(mode.IsFreeMode, 1);
        PlayerPrefs.SetInt(mode.HaveEnteredFreeMode, 1);
        InGameScene scene = InGameScene.Build(4, canWeight: 40);
        // The random range is set right after Build, before the Step that starts the scene.
        scene.Rule.randomLevelMinIndex = 4;
        scene.Rule.randomLevelMaxIndex = 5;
        Host.Step();
        TrashcanCreator first = scene.Level;
        Assert.Equal(4, scene.Rule.level);

        Collect(scene, first.showedTrashcanInfo[0]);
        Host.Step();

        // 5000 + 1500 = 6500.
        Assert.Equal(6500, Main.Sington().GetUserData().money);
        Assert.Equal("mission complete  +1500!", scene.FreeHitText.text);
        Assert.True(scene.FreeHitText.gameObject.activeSelf);
        // Unity's overloaded == treats a destroyed object as null, so the first level has been
        // replaced.
        Assert.True(first == null);
        Assert.Single(scene.Level.showedTrashcanInfo);
        // The truck starts the new random level empty.
        Assert.Equal(0, Load(scene));
        Assert.False(scene.Rule.hasWin);
        Assert.True(Host.RunUntil(() => scene.AddMoneyText.text == "1500", 5));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void StarsNeedMoreTimeLeftThanTheirThresholdAndOnlyNewStarsPay()
    {
        Main main = Main.Sington();
        main.GetNowLevelData(1).nowStars = 1;
        // Level 40's stored stars count toward the unlock total checked at the end.
        main.GetNowLevelData(40).nowStars = 19;
        InGameScene scene = StartLevel(1, canWeight: 30);
        Collect(scene, scene.Level.showedTrashcanInfo[0]);
        Assert.True(scene.Rule.hasWin);

        // The game clock is stopped now; the win is scored on exactly the third star's 60 s.
        scene.Rule.time = 60;
        Assert.True(Host.RunUntil(() => scene.Ui.win.activeSelf, 3));
        Host.Run(3);

        // Exactly 60 is not more than the third star's threshold, so the level scores 2 stars, 1
        // more than the stored 1.
        Assert.Equal(2, main.GetNowLevelData(1).nowStars);
        Assert.Equal(Vector3.one, GameObject.Find("Star2").transform.localScale);
        Assert.Equal(Vector3.zero, GameObject.Find("Star3").transform.localScale);
        // Only the 1 new star pays 110, and 120 is 60 × 2 for the time.
        Assert.Equal(5000 + 110 + 120, main.GetUserData().money);
        Assert.Equal("x1", scene.Ui.starInfo.text);
        // 19 stars of level 40 and these 2 reach the 21 that unlock the endless mode.
        Assert.Equal("ENDLESS MODE  has been unlocked !!!", scene.FreeHitText.text);
    }

    [Fact]
    public void ATrashcanThatWouldOverfillTheTruckIsRefused()
    {
        InGameScene scene = StartLevel(3, canWeight: 30);
        Collect(scene, scene.Level.showedTrashcanInfo[0]);
        // After the first collect, exactly one shown can is still uncleared.
        TrashcanConnectInfo next = scene.Level.showedTrashcanInfo.Single(can => !can.targetTranscan.HasClear);
        Host.Step();
        // The arrow hides because 30 loaded + 30 = 60 exceeds the 40 capacity.
        Assert.False(next.trashcanConnectArrow.gameObject.activeSelf);

        DriveTo(scene, next);
        Host.Run(3);

        Assert.Equal(30, Load(scene));
        Assert.False(next.targetTranscan.HasClear);
        Assert.False(next.trashcanConnectArrow.gameObject.activeSelf);
        // No park-info circle was created for the refused can.
        Assert.Null(next.parkinfoCircle);
    }

    [Fact]
    public void AFullTruckAtATrashcanOnLevel3GetsTheUnloadTip()
    {
        InGameScene scene = StartLevel(3, canWeight: 20);
        Collect(scene, scene.Level.showedTrashcanInfo[0]);
        // 20 + 20 fills the truck to 40.
        Collect(scene, scene.Level.showedTrashcanInfo.First(can => !can.targetTranscan.HasClear));
        Host.Step();
        Assert.Equal(40, Load(scene));

        DriveTo(scene, scene.Level.showedTrashcanInfo.First(can => !can.targetTranscan.HasClear));
        Host.Run(1);

        Assert.Equal(40, Load(scene));
        Assert.NotNull(GameObject.Find("TipLevel3_2(Clone)"));
    }

    [Fact]
    public void PastTheTutorialLevelsTheCapacityTipTellsOfAnEmptyAFullAndAnOverfullTruck()
    {
        InGameScene scene = StartLevel(5, factory: true, canWeight: 20);
        Text tip = scene.Rule.trashmasterCapacityTips.infoTextMesh;
        ParkArea area = Object.FindObjectsOfType<ParkArea>().Single();
        Collider cube = scene.Truck.Find("ParkCube").GetComponent<Collider>();

        // Parking at the factory with nothing loaded yields the empty-truck tip.
        scene.Truck.position = area.transform.position;
        Host.Message(area.center.gameObject, "OnTriggerEnter", cube);
        Host.Step();
        Assert.Equal("The truck is empty", tip.text);
        // The exit lets the truck leave the bay before collecting.
        Host.Message(area.center.gameObject, "OnTriggerExit", cube);

        Collect(scene, scene.Level.showedTrashcanInfo[0]);
        Collect(scene, scene.Level.showedTrashcanInfo.First(can => !can.targetTranscan.HasClear));
        Assert.True(Host.RunUntil(() => tip.text == "Time to unload", 2));

        DriveTo(scene, scene.Level.showedTrashcanInfo.First(can => !can.targetTranscan.HasClear));
        Host.Step();

        // A third can of 20 at a full 40 gives the no-space tip, and the load stays at 40.
        Assert.Equal("Not enough space", tip.text);
        Assert.Equal(40, Load(scene));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheClearButtonHidesWhenTheTruckComesBackCrookedIntoTheBay()
    {
        InGameScene scene = InGameScene.Build(2, factory: true);
        Host.Step();
        Host.Step();
        ParkArea area = Object.FindObjectsOfType<ParkArea>().Single();
        Collider cube = scene.Truck.Find("ParkCube").GetComponent<Collider>();
        // The truck is not moved; the trigger messages alone simulate parking.
        Host.Message(area.center.gameObject, "OnTriggerEnter", cube);
        Assert.True(Host.RunUntil(() => scene.ClearTrashButton.gameObject.activeSelf, 3));

        Host.Message(area.center.gameObject, "OnTriggerExit", cube);
        Host.Step();
        // Touching a side before re-entering the centre makes the return crooked.
        Host.Message(area.Sides[0].gameObject, "OnTriggerEnter", cube);
        Host.Message(area.center.gameObject, "OnTriggerEnter", cube);
        Host.Step();

        Assert.False(scene.ClearTrashButton.gameObject.activeSelf);
    }

    [Fact]
    public void ACollectAskedForDuringAnUnloadWaitsAndTheUnloadEnds()
    {
        InGameScene scene = InGameScene.Build(2, factory: true);
        Host.Step();
        Host.Step();
        ParkArea area = Object.FindObjectsOfType<ParkArea>().Single();
        Host.Message(area.center.gameObject, "OnTriggerEnter", scene.Truck.Find("ParkCube").GetComponent<Collider>());
        Assert.True(Host.RunUntil(() => scene.ClearTrashButton.gameObject.activeSelf, 3));
        Click(scene.ClearTrashButton);

        // The truck backs up to unload while the container's menu asks for a collect.
        EditorMenu.Run(scene.Trashmaster, "CollectionTrash");

        Assert.True(Host.RunUntil(() => scene.Rule.hasWin, 10));
        // The requested collect must not leave the container stuck in its collecting state.
        Assert.False(scene.Trashmaster.inCollectingTrashState);
        Assert.Equal(0, Load(scene));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WeightChangesThatOverlapAddUpAndTheDeliveryWins()
    {
        InGameScene scene = InGameScene.Build(2, factory: true);
        Host.Step();
        Host.Step();

        // Two unloads of 20 each, the second while the first still plays.
        for (int i = 0; i < 2; i++)
        {
            // Each unload moves 20 over 1 second. The second starts 0.5 s into the first, and
            // after both finish: 40 - 40 = 0 on the truck and 0 + 40 = 40 on the mission.
            scene.Mission.SetTrashCurrentWeightChange(-20, 1);
            scene.Mission.SetMissionCurrentWeightChange(20, 1);
            Host.Run(0.5f);
        }
        Host.Run(1);

        Assert.Equal(0, Load(scene));
        Assert.Equal(40, scene.Mission.missionCurrentValue);
        Assert.True(scene.Mission.CheckWin());
    }

    [Fact]
    public void ARootMissionThatItsLastStepCompletesEndsTheChain()
    {
        MissionNode root = null, step = null;
        // The root is a parent node. Its single child completes itself and completes its parent.
        Host.Build(() =>
        {
            root = new GameObject("Tutorial").AddComponent<MissionNode>();
            root.isParent = true;
            step = new GameObject("Step").AddComponent<MissionNode>();
            step.transform.SetParent(root.transform);
            step.isAutoComplete = step.isCompleteParent = true;
        });
        Host.Step();

        // Starting the root runs the step, which completes the root in turn.
        root.MissionStart();

        Assert.False(step.isActive);
        Assert.False(root.isActive);
        Assert.EndsWith("--Done", root.name);
    }

    [Fact]
    public void TheLastLevelsNextLevelButtonGoesToTheCover()
    {
        // Level 43 is built with no frames stepped before OnNextLevel is called directly.
        InGameScene scene = InGameScene.Build(43, canWeight: 40);
        Host.Step();

        scene.Rule.OnNextLevel();

        Assert.Equal("Cover", Loading.loadName);
        // The current level stays 43 rather than advancing.
        Assert.Equal(43, Main.Sington().GetUserData().nowlevel);
    }
}
