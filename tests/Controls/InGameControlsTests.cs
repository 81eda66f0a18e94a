/*
 * Plays the ingame scene through its HUD buttons, keys, mouse presses and hand-sent trigger
 * messages, then checks the clock, time scale, pause and win panels, music clip and the follow
 * camera's preset and target. Each test first calls Play, which adds the "InGame" playlist, builds
 * the level, runs the optional setup and steps once. The scene field that Play sets is what
 * Follow, SetPresets, DriveTo and the assertions read. The pause, resume, music and camera buttons
 * come from HudButton, with one scene handler as their only listener, and each test ends by
 * requiring Host.Exceptions to be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The ingame scene (tests/InGame/InGameScene.cs) with the HUD buttons, presets, tips and riders these jobs add to it.</summary>
public class InGameControlsTests : GameTest
{
    /// <summary>
    /// Set by Play; Follow, SetPresets and DriveTo dereference it, so calling them before Play
    /// throws a NullReferenceException.
    /// </summary>
    InGameScene scene;

    SmoothFollow Follow { get { return scene.Rule.followCamera; } }

    // Loads the level with the Master Audio playlist of the scene; before runs ahead of the scene's Start.
    void Play(int level, bool factory = false, Action before = null)
    {
        // Three clip names, which is why the music test wraps the clip index with % 3; the name is
        // the playlist the first test expects to be current.
        MasterAudio.musicPlaylists.Add(new MasterAudio.Playlist { playlistName = "InGame", clipNames = { "Track1", "Track2", "Track3" } });
        scene = InGameScene.Build(level, factory);
        if (before != null)
            before();
        Host.Step();
    }

    static Button HudButton(string name, UnityAction click)
    {
        Button button = null;
        // Relies on Host.Build running the lambda before it returns; otherwise button would still
        // be null when it is handed back.
        Host.Build(() =>
        {
            button = new GameObject(name).AddComponent<Button>();
            button.onClick.AddListener(click);
        });
        return button;
    }

    static SmoothFollowData Preset(string name, float distance, float height)
    {
        // Distance and height become the offset the camera test expects behind and above the
        // truck: Camera1 (10, 5) gives truck + (0, 5, -10).
        return new SmoothFollowData { name = name, distance = distance, height = height, heightDamping = 100, rotationDamping = 100 };
    }

    // The follow camera's presets and the camera button's cycle, with a name that has no preset.
    void SetPresets()
    {
        Follow.cameraList = new List<SmoothFollowData> { Preset("Camera1", 10, 5), Preset("Camera2", 20, 8), Preset("CollectView", 4, 2), Preset("ClearView", 6, 3) };
        // Indices run Camera1 0, Missing 1, Camera2 2, so one click from 0 is expected to land on
        // 2 and the next to wrap to 0; CollectView and ClearView have presets but stay out of the
        // cycle.
        scene.Rule.cameraList = new[] { "Camera1", "Missing", "Camera2" };
    }

    // The player drives the truck's clamp over the trashcan and stays there.
    void DriveTo(TrashcanConnectInfo can)
    {
        // The can's target position less the truck's clamp parent, so adding only x and z puts the
        // clamp over the can without changing the truck's height.
        Vector3 offset = can.targetTranscan.transform.position - scene.Trashmaster.connectedTrashcanParentTransform.position;
        scene.Truck.position += new Vector3(offset.x, 0, offset.z);
        Host.Message(can.transform.Find("Touch").gameObject, "OnTriggerEnter", scene.Truck.Find("TrashTrigger").GetComponent<Collider>());
    }

    [Fact]
    public void PauseStopsTheClockResumeRestartsItAndTheMusicButtonMovesOn()
    {
        Play(4);
        Button pause = HudButton("Pause", scene.Ui.OnPauseButtonClick), resume = HudButton("Resume", scene.Rule.HidePause), music = HudButton("Music", scene.Rule.ChangeMusic);
        Host.Run(0.2f);
        Assert.Equal("InGame", MasterAudio.currentPlaylist.playlistName);

        Click(pause);
        // Time is read just after the pause click; a second later it must be unchanged and the
        // time scale 0.
        float time = scene.Rule.time;
        Host.Run(1);
        Assert.Equal(0, TimeManager.scale);
        Assert.True(scene.Ui.pause.activeSelf);
        Assert.Equal(time, scene.Rule.time);

        Click(resume);
        Host.Run(1.1f);
        Assert.Equal(1, TimeManager.scale);
        Assert.False(scene.Ui.pause.activeSelf);
        // After resuming and 1.1 s more, the time must have dropped by over a second, so it counts
        // down: from 100 at the pause it must be below 99.
        Assert.True(scene.Rule.time < time - 1);

        int clip = MasterAudio.currentPlaylist.clipIndex;
        Click(music);
        // One step on, wrapping over the three clips: index 2 goes to 0.
        Assert.Equal((clip + 1) % 3, MasterAudio.currentPlaylist.clipIndex);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PauseIsRefusedWhileTheTruckDrivesItselfOrTheLevelIsWon()
    {
        Play(1);
        Button pause = HudButton("Pause", scene.Ui.OnPauseButtonClick);
        // Level 1 opens with the truck backing in by itself.
        Host.Step();
        Assert.False(scene.Rule.userCar.canControl);
        Click(pause);
        Assert.False(scene.Ui.pause.activeSelf);
        Assert.Equal(1, TimeManager.scale);

        Assert.True(Host.RunUntil(() => scene.Rule.userCar.canControl, 5));
        // Posting MissionComplete from the trashmaster animator is how the test wins the level;
        // pausing is then refused while the win panel comes up within 3 s.
        NotificationCenter.DefaultCenter.PostNotification(scene.Rule.trashmasterAnimator, "MissionComplete");
        Host.Step();
        Click(pause);
        Assert.False(scene.Ui.pause.activeSelf);
        Assert.True(Host.RunUntil(() => scene.Ui.win.activeSelf, 3));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheCameraButtonCyclesThePresetsTheChaseCameraFollows()
    {
        Play(4, before: SetPresets);
        Button camera = HudButton("Camera", scene.Ui.CameraNextChange);
        Host.Step();
        Vector3 truck = scene.Truck.position;
        // Camera1's preset, 10 back and 5 up: a truck at (x, y, z) puts the camera at (x, y + 5, z
        // - 10).
        Approx.Near(truck + new Vector3(0, 5, -10), Follow.transform.position);

        // "Missing" has no preset, so the button goes on to Camera2.
        Click(camera);
        Host.Step();
        Assert.Equal("Camera2", Follow.cameraName);
        Assert.Equal(2, scene.Rule.nowCameraIndex);
        Approx.Near(truck + new Vector3(0, 8, -20), Follow.transform.position);

        scene.Truck.position += new Vector3(3, 0, 0);
        Host.Step();
        Approx.Near(truck + new Vector3(3, 8, -20), Follow.transform.position);

        Click(camera);
        Host.Step();
        Assert.Equal("Camera1", Follow.cameraName);
        Approx.Near(truck + new Vector3(3, 5, -10), Follow.transform.position);

        // No switching while the truck is out of the driver's hands.
        scene.Rule.userCar.canControl = false;
        Click(camera);
        Assert.Equal(0, scene.Rule.nowCameraIndex);
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData("CollectView")]
    [InlineData("ClearView")]
    public void AnActionTurnsToItsOwnViewAndBack(string view)
    {
        // ClearView is played on level 2 with factory set and finished at the level's single park
        // area; CollectView on level 1 at its first shown trashcan.
        bool clear = view == "ClearView";
        Play(clear ? 2 : 1, clear, SetPresets);
        // The truck's own Start (a frame later) begins level 1's reverse into the bay.
        Host.Step();
        Assert.True(Host.RunUntil(() => scene.Rule.userCar.canControl, 5));
        Transform viewPoint = null;
        Host.Build(() =>
        {
            // The view point is a child of the truck named after the view, with the same
            // targetName; its transform is the parent the camera must move under.
            AdditionSpecialView special = new GameObject(view).AddComponent<AdditionSpecialView>();
            special.transform.SetParent(scene.Truck, false);
            special.targetName = view;
            viewPoint = special.transform;
        });
        Host.Step();

        if (clear)
        {
            // Single() demands exactly one park area; the truck is placed on it and its ParkCube
            // collider is sent into the area's center trigger, after which the clear button must
            // appear within 3 s.
            ParkArea area = Object.FindObjectsOfType<ParkArea>().Single();
            scene.Truck.position = area.transform.position;
            Host.Message(area.center.gameObject, "OnTriggerEnter", scene.Truck.Find("ParkCube").GetComponent<Collider>());
            Assert.True(Host.RunUntil(() => scene.ClearTrashButton.gameObject.activeSelf, 3));
            Click(scene.ClearTrashButton);
        }
        else
        {
            DriveTo(scene.Level.showedTrashcanInfo[0]);
        }
        Assert.True(Host.RunUntil(() => scene.Rule.cameraTransform.parent == viewPoint, 10));
        Assert.Equal(view, Follow.cameraName);
        Assert.Equal(Vector3.zero, scene.Rule.cameraTransform.localPosition);

        Assert.True(Host.RunUntil(() => scene.Rule.cameraTransform.parent == scene.Rule.cameraNormalParent, 10));
        Assert.Equal("Camera1", Follow.cameraName);
        Assert.Empty(Host.Exceptions);
    }

    static GameObject Tip(string next)
    {
        // nextTip names the prefab to chain to; an empty string ends the chain.
        Tip tip = new GameObject("Tip").AddComponent<Tip>();
        tip.nextTip = next;
        return tip.gameObject;
    }

    [Fact]
    public void TheFirstTipPausesTheGameAndAClickAfterItsDelayChainsToTheNext()
    {
        Play(1, before: () =>
        {
            Host.RegisterPrefab("TipLevel1", () => Tip("TipLevel1Drive"));
            Host.RegisterPrefab("TipLevel1Drive", () => Tip(string.Empty));
        });
        // Found by the "(Clone)" suffix Unity gives an instantiated copy's name.
        Assert.True(Host.RunUntil(() => GameObject.Find("TipLevel1(Clone)") != null, 5));
        Host.Step();
        Assert.Equal(0, TimeManager.scale);

        // A click before the tip's second is up does nothing.
        Host.Mouse(Vector3.zero, true);
        Host.Step();
        Assert.NotNull(GameObject.Find("TipLevel1(Clone)"));
        // The tip's second is expected to pass here even with the time scale at 0, after which the
        // same click must close the tip.
        Host.Run(1);
        Host.Mouse(Vector3.zero, true);
        Host.Step();
        Assert.Null(GameObject.Find("TipLevel1(Clone)"));
        Host.Step();
        Assert.NotNull(GameObject.Find("TipLevel1Drive(Clone)"));
        Assert.Equal(0, TimeManager.scale);

        Host.Run(1);
        Host.Mouse(Vector3.zero, true);
        Host.Step();
        Assert.Empty(Object.FindObjectsOfType<Tip>());
        Assert.Equal(1, TimeManager.scale);
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData(2, "TipLevel2")]
    [InlineData(3, "TipLevel3")]
    public void TheSecondAndThirdLevelsOpenWithTheirTip(int level, string tip)
    {
        Play(level, before: () => Host.RegisterPrefab(tip, () => Tip(string.Empty)));
        Host.Run(0.3f);
        // Not shown at 0.3 s but shown within 1.5 s more, so the tip must come between 0.3 s and
        // 1.8 s into the level.
        Assert.Null(GameObject.Find(tip + "(Clone)"));
        Assert.True(Host.RunUntil(() => GameObject.Find(tip + "(Clone)") != null, 1.5f));
        Host.Step();
        Assert.Equal(0, TimeManager.scale);
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData(typeof(RideTriger))]
    [InlineData(typeof(GoUpTriger))]
    public void ARiderGetsInWithVAndOutWithC(Type rider)
    {
        Play(4);
        RideTriger door = null;
        VehicleController jeep = null, other = null;
        Host.Build(() =>
        {
            scene.Rule.player = new GameObject("Driver", typeof(BoxCollider));
            jeep = new GameObject("Jeep", typeof(Rigidbody)).AddComponent<VehicleController>();
            // The cast holds for both data rows, so GoUpTriger must be a RideTriger; the door
            // stands at (5, 0, 5), where the driver must come back out.
            door = (RideTriger)new GameObject("Door").AddComponent(rider);
            door.transform.position = new Vector3(5, 0, 5);
            door.car = jeep.gameObject;
            // Another car's door, which nobody stands in.
            other = new GameObject("Other", typeof(Rigidbody)).AddComponent<VehicleController>();
            ((RideTriger)new GameObject("OtherDoor").AddComponent(rider)).car = other.gameObject;
        });
        Host.Message(door.gameObject, "OnTriggerEnter", scene.Rule.player.GetComponent<Collider>());
        Assert.True(door.havePeople);

        Host.KeyDown(KeyCode.V);
        Host.Step();
        // V boards within 3 s: the driver is hidden, only the jeep whose door was entered becomes
        // usable, and the camera follows it with the Camera2 preset.
        Assert.True(Host.RunUntil(() => !scene.Rule.player.activeSelf, 3));
        Assert.True(jeep.isCanUse);
        Assert.False(other.isCanUse);
        Assert.Same(jeep.transform, Follow.target);
        Assert.Equal("Camera2", Follow.cameraName);

        Host.KeyDown(KeyCode.C);
        Host.Step();
        // C gets out: the jeep is no longer usable and the driver reappears at the door's
        // position, followed with Camera1.
        Assert.True(Host.RunUntil(() => scene.Rule.player.activeSelf, 3));
        Assert.False(jeep.isCanUse);
        Assert.Same(scene.Rule.player.transform, Follow.target);
        Assert.Equal(door.transform.position, scene.Rule.player.transform.position);
        Assert.Equal("Camera1", Follow.cameraName);
        Host.Message(door.gameObject, "OnTriggerExit", scene.Rule.player.GetComponent<Collider>());
        Assert.False(door.havePeople);
        Assert.Empty(Host.Exceptions);
    }
}
