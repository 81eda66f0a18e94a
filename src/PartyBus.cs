/*
 * Applies a car's saved look and tuning. It looks up the GDECarData under CarName, loads the
 * paint, wheel and container textures from Resources/CarTex into three materials, and sets the RCC
 * controller's max speed and steer angle by level. Start runs this once and subscribes to the
 * FreashPartyBusSurface notification, so a later post applies it again. Each frame, holding Jump
 * sets the forward friction stiffness of all four wheels to fstiffness; otherwise it is set to
 * 1.75.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using GameDataEditor;
/// <summary>
/// 派对车类
/// </summary>
public class PartyBus : MonoBehaviour
{
    /// <summary>
    /// SetTexture on these material references changes every renderer that uses the same material.
    /// </summary>
    public Material body, wheel, container;
    public RCCCarControllerV2 car;
    public GDECarData cardata;
    public string CarName="car1";
    public float fstiffness = 3;
    void Start()
    {
        // Without a controller, car stays null, no stats are set, and Update returns early.
        if (GetComponent<RCCCarControllerV2>())
        {
            car = GetComponent<RCCCarControllerV2>();
        }

        FreashPartyBusSurface();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
    }

    [ContextMenu("FreashPartyBusSurface")]
    public void FreashPartyBusSurface()
    {
        DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), CarName, out cardata);

        if (cardata != null)
        {
            Texture temp = Resources.Load("CarTex/" + cardata.nowpaint.resouce) as Texture;
            body.SetTexture("_MainTex", temp);

            temp = Resources.Load("CarTex/" + cardata.nowwheel.resouce) as Texture;
            wheel.SetTexture("_MainTex", temp);

            // The container texture is chosen by the paint's trashmasterItem, so it changes along
            // with the paint.
            temp = Resources.Load("CarTex/" + cardata.nowpaint.trashmasterItem) as Texture;
            container.SetTexture("_MainTex", temp);
        }

        //载入车子属性
        if (car && cardata != null)
        {
            // Skipped when CarName has no cardata. Level 1 gives the base value, so speed
            // 100, addspeed 10 and nowLevel 3 give 120.
            float tempSpeed = cardata.speed + (cardata.nowLevel - 1) * cardata.addspeed;
            // Handle follows the same rule: handle 30, addhandle 2 and nowLevel 3 give 34.
            float tempRotateSpeed = cardata.handle + (cardata.nowLevel - 1) * cardata.addhandle;
            car.maxspeed = tempSpeed;
            car.steerAngle = tempRotateSpeed;
        }
    }

    void Update()
    {
        if (car == null)
        {
            return;
        }

        if (CrossPlatformInputManager.GetButton("Jump"))
        {

            // WheelFrictionCurve is a struct, so it is copied, changed and assigned back; changing
            // tempCurv alone would do nothing.
            WheelFrictionCurve tempCurv = car.RearLeftWheelCollider.forwardFriction;
            tempCurv.stiffness = fstiffness;
            car.RearLeftWheelCollider.forwardFriction = tempCurv;

            tempCurv = car.RearRightWheelCollider.forwardFriction;
            tempCurv.stiffness = fstiffness;
            car.RearRightWheelCollider.forwardFriction = tempCurv;

            tempCurv = car.FrontLeftWheelCollider.forwardFriction;
            tempCurv.stiffness = fstiffness;
            car.FrontLeftWheelCollider.forwardFriction = tempCurv;

            tempCurv = car.FrontRightWheelCollider.forwardFriction;
            tempCurv.stiffness = fstiffness;
            car.FrontRightWheelCollider.forwardFriction = tempCurv;
        }
        else
        {
            // The stiffness is set back to 1.75 on every frame that Jump is not held.
            WheelFrictionCurve tempCurv = car.RearLeftWheelCollider.forwardFriction;
            tempCurv.stiffness = 1.75f;
            car.RearLeftWheelCollider.forwardFriction = tempCurv;

            tempCurv = car.RearRightWheelCollider.forwardFriction;
            tempCurv.stiffness = 1.75f;
            car.RearRightWheelCollider.forwardFriction = tempCurv;

            tempCurv = car.FrontLeftWheelCollider.forwardFriction;
            tempCurv.stiffness = 1.75f;
            car.FrontLeftWheelCollider.forwardFriction = tempCurv;

            tempCurv = car.FrontRightWheelCollider.forwardFriction;
            tempCurv.stiffness = 1.75f;
            car.FrontRightWheelCollider.forwardFriction = tempCurv;
        }
    }
}
