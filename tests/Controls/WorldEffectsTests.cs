/*
 * Tests for scene-dressing components: material and light animators, props that react to triggers,
 * messages and UI clicks, helpers that fix up layers, positions and physics, and a bus that takes
 * textures and stats from the current car data. Each test registers the layers, prefabs or assets
 * it needs with the host, builds objects in Host.Build, advances time with Run or Step, and
 * compares materials, transforms, flags and texture names. Materials come from Resources.Load, so
 * the assertions read the shared assets the components changed.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WorldEffectsTests : GameTest
{
    /// <summary>
    /// The extra component types are passed to the GameObject constructor, so they are already on
    /// the object when T is added.
    /// </summary>
    static T With<T>(string name, params System.Type[] components) where T : Component
    {
        return new GameObject(name, components).AddComponent<T>();
    }

    /// <summary>
    /// Despite the name, this loads the material resource at that path; Resources.Load returns null
    /// if there is none.
    /// </summary>
    static Material NewMaterial(string name)
    {
        return Resources.Load<Material>(name);
    }

    /// <summary>
    /// After 0.5 s the expectations are: arrow offset y = 0.5 offsetSpeed x 0.5 s = 0.25, park
    /// offset x 0.5, disco red and coin at 0.654 of white. The road under a parent scaled 3 on x
    /// should get a material named LoopRoadScale3 with texture scale (1, 3). Only the bus slot that
    /// held the source material should switch to the skin.
    /// </summary>
    [Fact]
    public void MaterialsAndLightsAnimate()
    {
        Material arrowMaterial = NewMaterial("Arrow"), loopRoad = NewMaterial("LoopRoad"), source = NewMaterial("Skin"), skin = NewMaterial("Red");
        ArrowControl arrow = null;
        Renderer park = null, door = null, coin = null, road = null, bus = null;
        Light disco = null;
        Host.Build(() =>
        {
            arrow = With<ArrowControl>("Arrow");
            arrow.arrow = arrowMaterial;
            arrow.offsetSpeed = 0.5f;
            park = With<ParkTextrues>("Park", typeof(MeshRenderer)).GetComponent<Renderer>();
            door = With<ColorDoor>("Door", typeof(MeshRenderer)).GetComponent<Renderer>();
            disco = With<LightChange>("Disco", typeof(Light)).GetComponent<Light>();
            coin = With<Pai>("Coin", typeof(MeshRenderer)).GetComponent<Renderer>();
            road = new GameObject("Road", typeof(MeshRenderer)).GetComponent<Renderer>();
            road.transform.SetParent(new GameObject("Stretch").transform);
            // The road's scale of 3 comes from its parent, not from the road's own transform.
            road.transform.parent.localScale = new Vector3(3, 1, 1);
            RoadLoopControl loop = road.gameObject.AddComponent<RoadLoopControl>();
            loop.scaleMaterialList = new List<Material> { loopRoad };
            loop.rendererList = new List<Renderer> { road };
            bus = new GameObject("Bus", typeof(MeshRenderer)).GetComponent<Renderer>();
            // The source material sits in slot 1 behind Glass, so the test also checks which slot
            // is replaced.
            bus.sharedMaterials = new[] { NewMaterial("Glass"), source };
            RandomSkin random = bus.gameObject.AddComponent<RandomSkin>();
            random.sourceMaterial = source;
            random.targetMaterialList = new List<Material> { skin };
            random.targetRendererList = new List<Renderer> { bus };
        });
        Host.Run(0.5f);
        Assert.Equal(0.25f, arrowMaterial.mainTextureOffset.y, 2);
        Assert.Equal(0.5f, park.sharedMaterial.mainTextureOffset.x, 2);
        Approx.Near(Color.red, disco.color);
        Approx.Near(Color.white * 0.654f, coin.sharedMaterial.color);
        Assert.Equal("LoopRoadScale3", road.sharedMaterial.name);
        Assert.Equal(new Vector2(1, 3), road.sharedMaterial.mainTextureScale);
        Assert.Same(skin, bus.sharedMaterials[1]);

        Host.Run(0.1f);
        // At 0.6 s in total the door's colour should be green at half strength.
        Approx.Near(Color.green * 0.5f, door.sharedMaterial.color);
        // At 1.5 s the disco light is blue and the park offset has fallen back under 0.6 from its
        // 0.5 mark. At 2.0 s the light is green, heading back through the colours.
        Host.Run(0.9f);
        Approx.Near(Color.blue, disco.color);
        Assert.True(park.sharedMaterial.mainTextureOffset.x < 0.6f);
        Host.Run(0.5f);
        // The light plays its colours back.
        Approx.Near(Color.green, disco.color);

        // The shared arrow material's offset is expected back at 0 as soon as the object is
        // deactivated, with no frame run in between.
        arrow.gameObject.SetActive(false);
        Assert.Equal(0, arrowMaterial.mainTextureOffset.y);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PropsMoveAndAnswerTheScene()
    {
        // The layer is added only when missing, so the name list never holds it twice.
        if (!Host.LayerNames.Contains("PlayerCar"))
            Host.LayerNames.Add("PlayerCar");
        // A GameObject named peoplePrefabLoader(Clone) is expected later, so something built here
        // must instantiate this registered prefab.
        Host.RegisterPrefab("peoplePrefabLoader", () => new GameObject());
        ConnectArrow connect = null;
        CarInsideRadio radio = null;
        Button play = null;
        LampCull lamp = null;
        CarStationOpenDoor station = null;
        DancePeople dancer = null;
        AnimatorIKControl ik = null;
        AxisForward pointer = null;
        Collider truck = null, walker = null;
        Host.Build(() =>
        {
            connect = With<ConnectArrow>("ConnectArrow");
            connect.root = new GameObject("Root").transform;
            connect.root.SetParent(connect.transform);
            connect.tweenOffset = new Vector3(0, 1, 0);
            connect.tweenTime = 0.5f;
            connect.easeType = Ease.Linear;
            radio = With<CarInsideRadio>("Radio");
            radio.bars = new[] { new GameObject("Bar", typeof(RectTransform)).GetComponent<RectTransform>() };
            play = With<Button>("Play");
            play.onClick.AddListener(radio.StartPlay);
            lamp = With<LampCull>("Lamp");
            lamp.light = lamp.gameObject.AddComponent<Projector>();
            station = With<CarStationOpenDoor>("Station", typeof(BoxCollider));
            station.openanim = With<UITween>("Door");
            station.openanim.hideScale = Vector3.one;
            station.openanim.showScale = new Vector3(1, 0, 1);
            // Only the PlayerCar layer is in the mask. The truck is put on that layer while the
            // walker keeps layer 0, so the walker's entry must leave the door shut.
            station.triggerLayer = LayerMask.GetMask("PlayerCar");
            truck = new GameObject("Truck", typeof(BoxCollider)).GetComponent<Collider>();
            truck.gameObject.layer = LayerMask.NameToLayer("PlayerCar");
            walker = new GameObject("Walker", typeof(BoxCollider)).GetComponent<Collider>();
            dancer = With<DancePeople>("Dancer", typeof(Animator));
            With<BusContainer>("Bus");
            ik = With<AnimatorIKControl>("Driver");
            ik.animator = ik.GetComponent<Animator>();
            Transform hand = new GameObject("HandTarget", typeof(MeshRenderer)).transform;
            hand.position = new Vector3(1, 2, 3);
            // One active right-hand goal at weight 0.8. The test later expects the animator to
            // report that same weight and the target's position (1, 2, 3).
            ik.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.RightHand, targetTransform = hand, weight = 0.8f });
            pointer = With<AxisForward>("Pointer");
            pointer.targetTransform = new GameObject("Target").transform;
            // The target lies straight along +x from the origin, so the pointer's forward is
            // expected to become Vector3.right.
            pointer.targetTransform.position = new Vector3(10, 0, 0);
        });
        Host.Run(0.25f);
        // The connect arrow bobs between its start and its offset.
        Assert.InRange(connect.root.localPosition.y, 0.3f, 0.7f);
        Host.Run(0.5f);
        Assert.InRange(connect.root.localPosition.y, 0.3f, 0.7f);

        // A pointer click runs onClick and so StartPlay. The bar grows within 0.2 s, and after
        // StopPlay it is back at height 0 within 0.6 s.
        ExecuteEvents.Execute(play.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        Host.Run(0.2f);
        Assert.True(radio.bars[0].sizeDelta.y > 0);
        radio.StopPlay();
        Host.Run(0.6f);
        Assert.Equal(0, radio.bars[0].sizeDelta.y);

        // The projector starts disabled and then follows the OnBecameVisible and OnBecameInvisible
        // messages directly.
        Assert.False(lamp.light.enabled);
        Host.Message(lamp.gameObject, "OnBecameVisible");
        Assert.True(lamp.light.enabled);
        Host.Message(lamp.gameObject, "OnBecameInvisible");
        Assert.False(lamp.light.enabled);

        Host.Message(station.gameObject, "OnTriggerEnter", walker);
        Assert.False(station.isOpen);
        Host.Message(station.gameObject, "OnTriggerEnter", truck);
        Host.Run(0.5f);
        Assert.True(station.isOpen);
        // After half a second the door's scale has reached showScale, and enterobj holds only the
        // truck.
        Approx.Near(new Vector3(1, 0, 1), station.openanim.transform.localScale);
        Assert.Equal(new[] { truck.gameObject }, station.enterobj);

        Assert.True(dancer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dance"));
        Assert.NotNull(GameObject.Find("peoplePrefabLoader(Clone)"));

        // The driver's IK target marker is hidden and the hand is pulled onto it.
        Assert.False(ik.iKConfigures[0].targetTransform.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(0.8f, ik.animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(new Vector3(1, 2, 3), ik.animator.GetIKPosition(AvatarIKGoal.RightHand));

        Assert.True(Vector3.Distance(Vector3.right, pointer.transform.forward) < 0.001f);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// With triggerLayer left unset, a collider on the default layer is still expected to open the
    /// station.
    /// </summary>
    [Fact]
    public void AStationLeftOnEveryLayerOpensForACar()
    {
        CarStationOpenDoor station = null;
        Collider car = null;
        Host.Build(() =>
        {
            station = With<CarStationOpenDoor>("Station", typeof(BoxCollider));
            station.openanim = With<UITween>("Door");
            car = new GameObject("Car", typeof(BoxCollider)).GetComponent<Collider>();
        });
        Host.Message(station.gameObject, "OnTriggerEnter", car);
        Assert.True(station.isOpen);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SceneHelpersSetTheirObjectsUp()
    {
        // Registers the Ground layer that SetGameObjectLayer is expected to put the road's child
        // on.
        if (!Host.LayerNames.Contains("Ground"))
            Host.LayerNames.Add("Ground");
        DisableComponent disable = null;
        GameObject road = null, sign = null, focus = null;
        TransformTrack shadow = null;
        RigidbodyisKinematicChecker checker = null;
        Host.Build(() =>
        {
            GameObject ground = new GameObject("Ground", typeof(BoxCollider));
            ground.transform.localScale = new Vector3(100, 1, 100);
            disable = With<DisableComponent>("Ghost", typeof(MeshRenderer), typeof(BoxCollider));
            // GetComponents is called during the build. After one step the component, its
            // MeshRenderer and its Collider are all disabled.
            disable.GetComponents();
            road = new GameObject("RoadPiece");
            new GameObject("Kerb").transform.SetParent(road.transform);
            road.AddComponent<SetGameObjectLayer>();
            sign = new GameObject("Sign");
            sign.transform.position = new Vector3(2, 3, 2);
            // SetGroundPosition is internal to the game's assembly: its scene fields are set by name.
            Component setGround = sign.AddComponent(typeof(CarParkGameRule).Assembly.GetType("SetGroundPosition"));
            // The field names and values are applied by reflection on the public fields; a
            // groundLayer of -1 is a mask with every layer. The sign starts at (2, 3, 2) and is
            // expected at y 0.55. That is 0.05 above the top of the ground box: a unit box scaled
            // 1 on y and centred at 0 has its top at 0.5.
            foreach (var field in new Dictionary<string, object> { { "groundDetectOffset", 5 }, { "groundLayer", (LayerMask)(-1) }, { "setTOGroundInAwake", true } })
                setGround.GetType().GetField(field.Key).SetValue(setGround, field.Value);
            shadow = With<TransformTrack>("Shadow");
            shadow.Reset();
            shadow.targetTrackPositionTransform = new GameObject("Leader").transform;
            // A flag of (1, 0, 1) copies only x and z from the leader. The leader moves to (4, 5,
            // 6), so the shadow ends at (4, 0, 6) and keeps its own y of 0.
            shadow.trackPositionFlag = new Vector3(1, 0, 1);
            checker = With<RigidbodyisKinematicChecker>("Trashcan", typeof(Rigidbody));
            checker.transform.position = new Vector3(20, 0, 0);
            new GameObject("Wheel", typeof(WheelCollider)).transform.SetParent(checker.transform);
            // Reset is expected to gather the child WheelCollider into wheels, which the test
            // reads back later.
            checker.Reset();
            DynamicDOF dof = With<DynamicDOF>("DOF");
            dof.origin = new GameObject("Eye").transform;
            dof.origin.position = new Vector3(0, 10, 0);
            // The eye is 10 above the origin and looks straight down. The focus object is expected
            // at (0, 0.5, 0), the top of the ground box.
            dof.origin.forward = Vector3.down;
            focus = dof.target = new GameObject("Focus");
        });
        // The body is made kinematic before the first step, so the later switch to non-kinematic
        // is a change the checker can see.
        checker.GetComponent<Rigidbody>().isKinematic = true;
        shadow.targetTrackPositionTransform.position = new Vector3(4, 5, 6);
        Host.Step();

        Assert.False(disable.enabled);
        Assert.False(disable.GetComponent<MeshRenderer>().enabled);
        Assert.False(disable.GetComponent<Collider>().enabled);
        Assert.Equal(LayerMask.NameToLayer("Ground"), road.transform.GetChild(0).gameObject.layer);
        Approx.Near(new Vector3(2, 0.55f, 2), sign.transform.position);
        Approx.Near(new Vector3(4, 0, 6), shadow.transform.position);
        Approx.Near(new Vector3(0, 0.5f, 0), focus.transform.position);

        // A body let go again has its wheel colliders restarted after freshInterval.
        WheelCollider wheel = checker.wheels[0];
        checker.GetComponent<Rigidbody>().isKinematic = false;
        // On the first step after release the wheel collider is disabled. It is enabled again
        // within the following 1.1 s.
        Host.Step();
        Assert.False(wheel.enabled);
        Host.Run(1.1f);
        Assert.True(wheel.enabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ThePartyBusWearsTheGaragePaintWheelsAndStats()
    {
        // Registers every texture the car1 body and wheel and the trashmaster container need under
        // CarTex/, for both paints.
        foreach (string texture in new[] { "car1_Paint1", "car1_Paint2", "car1_Wheel1", "trashmaster_Paint1", "trashmaster_Paint2" })
            Host.RegisterAsset("CarTex/" + texture, new Texture2D(4, 4));
        // The level is set on the current car data before the build, so the stats read at startup
        // use level 3.
        Main.Sington().GetNowCarData().nowLevel = 3;
        PartyBus bus = null;
        Host.Build(() =>
        {
            // The object is named car1, matching the car1_ texture names and the car1 stats
            // expected below.
            RCCCarControllerV2 car = new GameObject("car1", typeof(RCCCarControllerV2)).GetComponent<RCCCarControllerV2>();
            car.FrontLeftWheelCollider = car.gameObject.AddComponent<WheelCollider>();
            car.FrontRightWheelCollider = car.gameObject.AddComponent<WheelCollider>();
            car.RearLeftWheelCollider = car.gameObject.AddComponent<WheelCollider>();
            car.RearRightWheelCollider = car.gameObject.AddComponent<WheelCollider>();
            bus = car.gameObject.AddComponent<PartyBus>();
            bus.body = NewMaterial("Body");
            bus.wheel = NewMaterial("Wheel");
            bus.container = NewMaterial("Container");
        });
        Host.Step();
        Assert.Equal("car1_Paint1", bus.body.GetTexture("_MainTex").name);
        Assert.Equal("car1_Wheel1", bus.wheel.GetTexture("_MainTex").name);
        Assert.Equal("trashmaster_Paint1", bus.container.GetTexture("_MainTex").name);
        // Level 3 of car1: speed 70 + 2 x 4 and handling 27 + 2 x 1.
        Assert.Equal(78, bus.car.maxspeed);
        Assert.Equal(29, bus.car.steerAngle);
        // Rear stiffness is 1.75 in normal driving. Holding Jump sets the front-right wheel to 3
        // after one step.
        Assert.Equal(1.75f, bus.car.RearLeftWheelCollider.forwardFriction.stiffness);
        Host.SetButton("Jump", true);
        Host.Step();
        Assert.Equal(3, bus.car.FrontRightWheelCollider.forwardFriction.stiffness);

        // The garage paints the car and tells the bus.
        GameDataEditor.GDEItemData paint;
        GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), "car1_Paint2", out paint);
        Main.Sington().GetNowCarData().nowpaint = paint;
        // The notification name is used exactly as the bus listens for it. The body and container
        // textures change to Paint2 during the post, before any frame runs.
        NotificationCenter.DefaultCenter.PostNotification(null, "FreashPartyBusSurface");
        Assert.Equal("car1_Paint2", bus.body.GetTexture("_MainTex").name);
        Assert.Equal("trashmaster_Paint2", bus.container.GetTexture("_MainTex").name);
        Assert.Empty(Host.Exceptions);
    }
}
