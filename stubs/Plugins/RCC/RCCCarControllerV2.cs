// Stand-in for the RCC car controller: drives its four wheel colliders from the input axes and keeps its speed from its Rigidbody.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// While canControl is on, "Vertical" gives the rear wheels' motor torque (negative reverses) up to
/// maxspeed, and "Horizontal" turns the front wheels up to steerAngle degrees. While it is off the
/// wheels are let go of the motor and braked. speed is the Rigidbody's speed in km/h. While driven it
/// shows its speed and gear (-1 in reverse) on the scene's RCCDashboardInputs.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;

    public WheelCollider FrontLeftWheelCollider;
    public WheelCollider FrontRightWheelCollider;
    public WheelCollider RearLeftWheelCollider;
    public WheelCollider RearRightWheelCollider;

    private const float EngineTorque = 1500f;
    private const float BrakeTorque = 2000f;

    public float maxspeed = 180f;
    public float steerAngle = 40f;
    public float speed;

    private Rigidbody rigid;
    private RCCDashboardInputs dashboard;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    void Start()
    {
        dashboard = FindObjectOfType<RCCDashboardInputs>();
    }

    void FixedUpdate()
    {
        if (rigid != null)
        {
            speed = rigid.velocity.magnitude * 3.6f;
        }

        float throttle = 0f;
        float steer = 0f;
        float brake = BrakeTorque;
        if (canControl)
        {
            throttle = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Vertical"), -1f, 1f);
            steer = Mathf.Clamp(CrossPlatformInputManager.GetAxis("Horizontal"), -1f, 1f);
            brake = 0f;
        }
        float torque = speed < maxspeed ? EngineTorque * throttle : 0f;
        if (canControl && dashboard != null)
        {
            dashboard.KMH = speed;
            dashboard.Gear = throttle < 0f ? -1f : 0f;
        }

        SetWheel(FrontLeftWheelCollider, 0f, brake, steerAngle * steer);
        SetWheel(FrontRightWheelCollider, 0f, brake, steerAngle * steer);
        SetWheel(RearLeftWheelCollider, torque, brake, 0f);
        SetWheel(RearRightWheelCollider, torque, brake, 0f);
    }

    private void SetWheel(WheelCollider wheel, float torque, float brake, float angle)
    {
        if (wheel == null)
        {
            return;
        }
        wheel.motorTorque = torque;
        wheel.brakeTorque = brake;
        wheel.steerAngle = angle;
    }
}
