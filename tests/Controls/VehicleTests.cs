/*
 * Tests for the game's vehicle components. Each test builds a scene inside Host.Build and keeps
 * the objects it needs in locals declared before the lambda. It then drives input through the
 * host's axes, buttons and keys, advances frames or physics steps, and asserts on what the
 * components wrote: wheel colliders, rigidbodies, transforms, UI labels or audio sources. Several
 * tests also check that no component threw during those frames.
 */
using System.Collections.Generic;
using CustomJoystick;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class VehicleTests : GameTest
{
    /// <summary>
    /// Parents the new WheelCollider's object under the car and returns the collider itself. The
    /// controllers under test receive their wheels from the caller rather than looking them up.
    /// </summary>
    static WheelCollider Wheel(string name, Transform car)
    {
        WheelCollider wheel = new GameObject(name).AddComponent<WheelCollider>();
        wheel.transform.SetParent(car);
        return wheel;
    }

    /// <summary>
    /// Before the ride starts the axes have no effect. After the door trigger and the V key, the
    /// rear wheel gets Vertical 1 x Torque 500 = 500, and the front wheel steers Horizontal -0.5 x
    /// SteerAngle 30 = -15.
    /// </summary>
    [Fact]
    public void VRidesAVehicleWhoseWheelsThenFollowTheAxes()
    {
        VehicleController jeep = null;
        WheelControl front = null, rear = null;
        RideTriger door = null;
        Host.Build(() =>
        {
            GameObject car = new GameObject("Jeep", typeof(Rigidbody));
            // Only the front wheel has a mesh Transform, which is how the test checks that roll
            // and steer reach a visual. The rear wheel is the one with torque and the e-brake.
            front = new WheelControl { Collider = Wheel("Front", car.transform), HasSteering = true, SteerAngle = 30, Transform = new GameObject("FrontMesh").transform };
            rear = new WheelControl { Collider = Wheel("Rear", car.transform), HasTorque = true, Torque = 500, HasEBrake = true };
            jeep = car.AddComponent<VehicleController>();
            jeep.NumWheels = 2;
            jeep.Wheels = new List<WheelControl> { front, rear };
            jeep.EBrakePower = 1000;
            car.AddComponent<AudioCtrl>();
            door = new GameObject("Door").AddComponent<RideTriger>();
            door.transform.SetParent(car.transform);
            door.car = car;
        });
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", -0.5f);
        // Gives the body a speed for the mesh roll and for the engine pitch checked later.
        jeep.rigibody.velocity = new Vector3(0, 0, 3);
        Host.Step();
        Assert.Equal(0, rear.Collider.motorTorque);

        // Entering the trigger comes before the key press. Getting in is allowed to take several
        // frames, hence RunUntil with a limit of 3 instead of a single step.
        Host.Message(door.gameObject, "OnTriggerEnter");
        Host.KeyDown(KeyCode.V);
        Host.Step();
        Assert.True(Host.RunUntil(() => jeep.isCanUse, 3));
        // One more step after isCanUse turns true, so the wheels read the axes as a usable
        // vehicle.
        Host.Step();
        Assert.Equal(500, rear.Collider.motorTorque);
        Assert.Equal(-15, front.Collider.steerAngle);
        Assert.True(front.Rotation > 0);
        // The mesh's forward must equal a rotation of front.Rotation about x combined with the -15
        // steer about y. This shows that both the roll and the steer reach the mesh.
        Assert.True(Vector3.Distance(Quaternion.Euler(front.Rotation, -15, 0) * Vector3.forward, front.Transform.forward) < 0.001f);
        // The engine sound follows the speed: 3 m/s gives a pitch of 0.3 on the running loop.
        AudioSource[] sounds = jeep.GetComponents<AudioSource>();
        // Both AudioSource components on the jeep are playing. Index 1 is the one whose pitch
        // follows the speed.
        Assert.True(sounds[0].isPlaying && sounds[1].isPlaying);
        Assert.Equal(0.3f, sounds[1].pitch, 3);

        // While Jump is held, the e-brake wheel gets EBrakePower 1000 as brake torque and its
        // forward friction stiffness rises from 1 to 2.
        Host.SetAxis("Jump", 1);
        Host.Step();
        Assert.Equal(1000, rear.Collider.brakeTorque);
        Assert.Equal(2, rear.Collider.forwardFriction.stiffness);

        // With both Jump and Vertical released, the body is expected to coast with drag 2 and the
        // rear stiffness back at 1.
        Host.SetAxis("Jump", 0);
        Host.SetAxis("Vertical", 0);
        Host.Step();
        Assert.Equal(2, jeep.rigibody.drag);
        Assert.Equal(1, rear.Collider.forwardFriction.stiffness);

        // C leaves the vehicle; isCanUse falls back to false within the same limit used for
        // getting in.
        Host.KeyDown(KeyCode.C);
        Host.Step();
        Assert.True(Host.RunUntil(() => !jeep.isCanUse, 3));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Only axles flagged for each role receive it. The motor axle gets 0.5 x maxMotorTorque 400 =
    /// 200. The steering axle gets 1 x 30 = 30. The braking axle gets the full 900 while Jump is
    /// down and 0 once it is up.
    /// </summary>
    [Fact]
    public void ASimpleCarAppliesTheAxesToItsAxles()
    {
        AxleInfo front = null, rear = null;
        Host.Build(() =>
        {
            GameObject car = new GameObject("Car");
            SimpleCarController controller = car.AddComponent<SimpleCarController>();
            front = new AxleInfo { leftWheel = Wheel("FL", car.transform), rightWheel = Wheel("FR", car.transform), steering = true };
            rear = new AxleInfo { leftWheel = Wheel("RL", car.transform), rightWheel = Wheel("RR", car.transform), motor = true, braking = true };
            // The first child of the rear-left collider is the mesh the controller is expected to
            // place each frame.
            new GameObject("RLMesh").transform.SetParent(rear.leftWheel.transform);
            controller.axleInfos = new List<AxleInfo> { front, rear };
            controller.maxMotorTorque = 400;
            controller.maxSteeringAngle = 30;
            controller.brakingBrakeTorque = 900;
        });
        // The collider sits at y 2, so the expected mesh height of 1.7 lies 0.3 below it on the
        // same x and z.
        rear.leftWheel.transform.position = new Vector3(1, 2, 3);
        Host.SetAxis("Vertical", 0.5f);
        Host.SetAxis("Horizontal", 1);
        Host.SetButton("Jump", true);
        Host.Run(0.1f);

        Assert.Equal(200, rear.rightWheel.motorTorque);
        Assert.Equal(30, front.leftWheel.steerAngle);
        // The front axle is not a motor axle, so it keeps zero torque even with Vertical held.
        Assert.Equal(0, front.leftWheel.motorTorque);
        Assert.Equal(900, rear.leftWheel.brakeTorque);
        // The wheel mesh hangs at full suspension travel below its collider.
        Assert.True(Vector3.Distance(new Vector3(1, 1.7f, 3), rear.leftWheel.transform.GetChild(0).position) < 0.001f);

        Host.SetButton("Jump", false);
        Host.Run(0.1f);
        Assert.Equal(0, rear.leftWheel.brakeTorque);
    }

    /// <summary>
    /// Holding the pedal is expected to give 0.6 after 0.2 s. The next 0.2 s would carry it past 1,
    /// but the value is held at 1. Releasing brings it back to exactly 0 within 0.4 s.
    /// </summary>
    [Fact]
    public void ThePedalTheDashboardAndTheControlChoiceShowWhatTheDriverDoes()
    {
        RCCUIController pedal = null;
        RCCUIDashboardDisplay dashboard = null;
        Rigidbody body = null;
        CarControlUI controls = null;
        Button tiltButton = null;
        Host.Build(() =>
        {
            pedal = new GameObject("GasPedal", typeof(RectTransform)).AddComponent<RCCUIController>();
            GameObject panel = new GameObject("Dashboard", typeof(RectTransform));
            panel.AddComponent<RCCDashboardInputs>();
            dashboard = panel.AddComponent<RCCUIDashboardDisplay>();
            dashboard.RPMLabel = new GameObject("RPM").AddComponent<Text>();
            dashboard.KMHLabel = new GameObject("KMH").AddComponent<Text>();
            dashboard.GearLabel = new GameObject("Gear").AddComponent<Text>();
            // The Rigidbody is read from the object built with RCCCarControllerV2, and its
            // velocity is what the dashboard reports.
            GameObject truck = new GameObject("Truck", typeof(RCCCarControllerV2));
            body = truck.GetComponent<Rigidbody>();
            controls = new GameObject("Controls").AddComponent<CarControlUI>();
            controls.contrls = new[] { new GameObject("Buttons"), new GameObject("Tilt"), new GameObject("Wheel") };
            tiltButton = new GameObject("TiltButton").AddComponent<Button>();
            tiltButton.onClick.AddListener(controls.ChangeTo2);
        });

        ExecuteEvents.Execute(pedal.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        Host.Run(0.2f);
        Assert.Equal(0.6f, pedal.input, 2);
        Host.Run(0.2f);
        Assert.Equal(1, pedal.input);
        ExecuteEvents.Execute(pedal.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerUpHandler);
        Host.Run(0.4f);
        Assert.Equal(0, pedal.input);

        // 10 m/s x 3.6 = 36, so the KMH label shows km/h as a whole number. Gear reads 1 moving
        // forward and switches to R once Vertical goes negative.
        body.velocity = new Vector3(0, 0, 10);
        Host.Run(0.1f);
        Assert.Equal("36", dashboard.KMHLabel.text);
        Assert.Equal("1", dashboard.GearLabel.text);
        Host.SetAxis("Vertical", -1);
        Host.Run(0.1f);
        Assert.Equal("R", dashboard.GearLabel.text);

        // The click reaches ChangeTo2 through the button's onClick listener. It is expected to
        // activate only the second of the three control sets.
        ExecuteEvents.Execute(tiltButton.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(controls.contrls, c => c.activeSelf));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// With powerSpeed 1, half a second of LeftVertical -1 puts powerValue near 0.5 while the state
    /// is still Land. The rotor turns and the audio volume follows powerValue x 1.2, clamped to
    /// 0..1. The helicopter then switches to Fly within a limit of 1, with gravity off.
    /// </summary>
    [Fact]
    public void TheHelicopterSpinsUpFliesOnItsAxesAndLands()
    {
        Helicopter helicopter = null;
        Transform rotor = null;
        Host.Build(() =>
        {
            // A wide ground collider lies under the helicopter's start at y 1.
            new GameObject("Ground", typeof(BoxCollider)).transform.localScale = new Vector3(100, 1, 100);
            helicopter = new GameObject("Helicopter", typeof(Rigidbody)).AddComponent<Helicopter>();
            helicopter.transform.position = new Vector3(0, 1, 0);
            helicopter.body = new GameObject("Body").transform;
            helicopter.body.SetParent(helicopter.transform, false);
            helicopter.powerSpeed = 1;
            // isCanUse is set directly, so the test needs no trigger or key to take control.
            helicopter.isCanUse = true;
            helicopter.gameObject.AddComponent<HelicopterAudioCtrl>();
            rotor = new GameObject("Rotor").AddComponent<Airscrew>().transform;
            rotor.SetParent(helicopter.body, false);
        });
        Host.SetAxis("LeftVertical", -1);
        Host.Run(0.5f);
        Assert.Equal(Helicopter.HelicoperState.Land, helicopter.state);
        Assert.InRange(helicopter.powerValue, 0.4f, 0.6f);
        Assert.True(rotor.localEulerAngles.z > 0);
        Assert.Equal(Mathf.Clamp01(helicopter.powerValue * 1.2f), helicopter.GetComponent<AudioSource>().volume, 2);

        Assert.True(Host.RunUntil(() => helicopter.state == Helicopter.HelicoperState.Fly, 1));
        Assert.False(helicopter.rigibody.useGravity);
        // In Fly, Vertical 1 should give both a positive climb and a positive forward speed, with
        // the body mesh pitched forward on x.
        Host.SetAxis("Vertical", 1);
        Host.Run(0.5f);
        Assert.True(helicopter.rigibody.velocity.y > 0 && helicopter.rigibody.velocity.z > 0);
        Assert.True(helicopter.body.localEulerAngles.x > 0);

        // Pushing down near the ground lands it.
        Host.SetAxis("LeftVertical", 1);
        // One step with LeftVertical at 1 is enough to switch back to Land and turn gravity on
        // again.
        Host.Step();
        Assert.Equal(Helicopter.HelicoperState.Land, helicopter.state);
        Assert.True(helicopter.rigibody.useGravity);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AFlyingHelicopterIsTurnedBackOnlyByItsTilt()
    {
        Helicopter helicopter = null;
        Host.Build(() =>
        {
            helicopter = new GameObject("Helicopter", typeof(Rigidbody)).AddComponent<Helicopter>();
            helicopter.body = new GameObject("Body").transform;
            helicopter.isCanUse = true;
            // The state is set to Fly directly, so there is no spin-up. A level helicopter gets no
            // angular velocity at all.
            helicopter.state = Helicopter.HelicoperState.Fly;
        });
        Host.Step();
        Assert.Equal(Vector3.zero, helicopter.rigibody.angularVelocity);

        // Rolled 20 degrees, one physics step turns it back by 20 x stableValue.
        helicopter.transform.eulerAngles = new Vector3(0, 0, 20);
        // Passing fixedDeltaTime runs exactly one physics step. A roll of +20 on z gives an
        // angular velocity of -20 x stableValue, turning against the roll.
        Host.Step(Time.fixedDeltaTime);
        Assert.Equal(-20 * helicopter.stableValue, helicopter.rigibody.angularVelocity.z, 5);
    }

    [Fact]
    public void TheFourWayStickMovesAlongTheNearestAxis()
    {
        FourWayController walker = null;
        Transform camera = null;
        Host.Build(() =>
        {
            camera = new GameObject("Camera", typeof(Camera)).transform;
            // The tag makes this object Camera.main. The second half of the test shows movement
            // turning with this camera's yaw.
            camera.tag = "MainCamera";
            walker = new GameObject("Walker").AddComponent<FourWayController>();
        });
        // 0.9 outweighs 0.4, so all motion goes along x and none along z. After one second x is
        // about 1, so the walker covers about one unit per second.
        Host.SetAxis("Horizontal", 0.9f);
        Host.SetAxis("Vertical", 0.4f);
        Host.Run(1);
        Assert.Equal(1, walker.transform.position.x, 1);
        Assert.Equal(0, walker.transform.position.z, 3);

        // Turned a quarter to the right, the camera's right is the world's back.
        camera.eulerAngles = new Vector3(0, 90, 0);
        // Positions accumulate. With the camera yawed 90 degrees the same input adds -1 on z and
        // leaves x at 1.
        Host.Run(1);
        Assert.Equal(1, walker.transform.position.x, 1);
        Assert.Equal(-1, walker.transform.position.z, 1);
    }
}
