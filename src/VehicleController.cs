/*
 * Drives a Rigidbody vehicle through its list of WheelControl entries. Awake caches the Rigidbody
 * and its drag, then runs Initialize, which trims the wheel list, caches each collider's forward
 * friction and checks the input names and wheel setup. Any error clears IsInitialized, after which
 * FixedUpdate and Update do nothing. FixedUpdate caps horizontal speed and swaps drag depending on
 * input. Update feeds input into the wheel colliders, rotates the body in the air when enabled,
 * and moves each wheel mesh to its collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class VehicleController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; AudioCtrl also reads its velocity.
    /// </summary>
    public Rigidbody rigibody;
    /// <summary>
    /// The Rigidbody's drag at Awake, restored whenever there is throttle or e-brake input.
    /// </summary>
    float normalDrag;
    /// <summary>
    /// When false, the colliders keep whatever torque, brake and steer values they were last given,
    /// but the wheel meshes are still aligned.
    /// </summary>
    public bool isCanUse = false;

    public bool IsInitialized { get; private set; }

    [SerializeField]
    public string ThrottleAxisName = "Vertical";

    [SerializeField]
    public string SteeringAxisName = "Horizontal";

    [SerializeField]
    public string EBrakeButtonName = "Jump";

    /// <summary>
    /// Initialize cuts Wheels down to this many entries and never adds any, so 0 empties the list.
    /// </summary>
    [SerializeField]
    public int NumWheels;

    [SerializeField]
    public List<WheelControl> Wheels = new List<WheelControl>();

    [SerializeField]
    public float EBrakePower;

    /// <summary>
    /// Forward-friction stiffness put on e-brake wheels while the e-brake axis is non-zero.
    /// </summary>
    [SerializeField]
    public float EBrakeStiffness = 2;

    /// <summary>
    /// Drag used while throttle and e-brake inputs are both zero.
    /// </summary>
    [SerializeField]
    public float NotCtrlGrag = 2;

    /// <summary>
    /// Local-space centre of mass, written to the Rigidbody once in Awake.
    /// </summary>
    [SerializeField]
    public Vector3 CenterOfMass;

    [SerializeField]
    public bool HasInAirControl;

    [SerializeField]
    public float InAirYawSpeed;

    [SerializeField]
    public float InAirPitchSpeed;

    [SerializeField]
    public float InAirRollSpeed;

    [SerializeField]
    public bool LimitHorizontalVelocity;

    [SerializeField]
    public float MaxHorizontalVelocity;

    private Vector3 currentVelocity;

    /// <summary>
    /// Static scratch values shared by every VehicleController; each call fills and reads them
    /// before returning.
    /// </summary>
    private static Vector3 colliderCenterPoint;
    private static RaycastHit raycastHit;

    private static float maxWheelDistance;
    private static float wheelDistance;

    /// <summary>
    /// One static counter serves every loop and OnGround, so OnGround must not be called from
    /// inside a loop that uses index.
    /// </summary>
    private static int index;

    private void Awake()
    {
        rigibody = GetComponent<Rigidbody>();
        normalDrag = rigibody.drag;
        Initialize();

        if (!IsInitialized)
        {
            Debug.LogError(string.Format("VehicleController: There were problems initializing {0}. This class will not run.", gameObject.name));
        }
        GetComponent<Rigidbody>().centerOfMass = CenterOfMass;
    }

    private void FixedUpdate()
    {
        if (!IsInitialized)
        {
            return;
        }

        if (LimitHorizontalVelocity)
        {
            // For example, velocity (30, 5, 40) with a cap of 25 becomes (15, 5, 20): horizontal
            // speed drops from 50 to 25 and vertical speed is kept.
            currentVelocity = GetComponent<Rigidbody>().velocity;
            currentVelocity.y = 0;

            if (currentVelocity.magnitude > MaxHorizontalVelocity)
            {
                currentVelocity.Normalize();
                currentVelocity *= MaxHorizontalVelocity;
                currentVelocity.y = GetComponent<Rigidbody>().velocity.y;
                GetComponent<Rigidbody>().velocity = currentVelocity;
            }
        }
        // With no input, the higher NotCtrlGrag slows the vehicle as it coasts.
        if (CrossPlatformInputManager.GetAxis(ThrottleAxisName) == 0 && CrossPlatformInputManager.GetAxis(EBrakeButtonName) == 0)
        {
            rigibody.drag = NotCtrlGrag;
        }
        else
        {
            rigibody.drag = normalDrag;
        }
    }

    private void Update()
    {
        if (!IsInitialized)
        {
            return;
        }

        for (index = 0; index < Wheels.Count; index++)
        {
            if (isCanUse)
            {
                WheelUpdate(Wheels[index]);
            }
        }

        if (HasInAirControl && !OnGround())
        {
            // Reads the legacy Input directly. Steering drives yaw and roll, and throttle drives
            // pitch, each scaled per second.
            transform.Rotate(Vector3.down, -Input.GetAxis(SteeringAxisName) * InAirYawSpeed * Time.deltaTime, Space.Self);
            transform.Rotate(Vector3.right, -Input.GetAxis(ThrottleAxisName) * InAirPitchSpeed * Time.deltaTime, Space.Self);
            transform.Rotate(Vector3.forward, -Input.GetAxis(SteeringAxisName) * InAirRollSpeed * Time.deltaTime, Space.Self);
        }

        for (index = 0; index < Wheels.Count; index++)
        {
            AlignWheel(Wheels[index]);
        }
    }

    /// <summary>
    /// Wheels without a Transform are skipped, which is why Initialize only warns about them.
    /// </summary>
    private void AlignWheel(WheelControl wheel)
    {
        if (wheel.Transform == null)
        {
            return;
        }

        maxWheelDistance = wheel.Collider.suspensionDistance + wheel.Collider.radius;
        wheelDistance = maxWheelDistance;
        colliderCenterPoint = wheel.Collider.transform.TransformPoint(wheel.Collider.center);

        if (Physics.Raycast(colliderCenterPoint, -wheel.Collider.transform.up, out raycastHit, maxWheelDistance))
        {
            wheelDistance = raycastHit.distance;
        }

        Vector3 velocity = rigibody.velocity;
        // Forward motion, within 50° of the facing, spins the mesh forward by speed × 100 degrees
        // per second, so 5 m/s gives 500°/s. Other motion spins it backward. At rest the speed is
        // zero, so neither branch changes anything.
        if (Vector3.Angle(transform.forward, velocity) < 50)
        {
            velocity.y = 0;
            wheel.Rotation += rigibody.velocity.magnitude * Time.deltaTime * 100;
        }
        else
        {
            velocity.y = 0;
            wheel.Rotation -= rigibody.velocity.magnitude * Time.deltaTime * 100;
        }

        Vector3 wheelPosition;
        Quaternion wheelRotation;
        wheel.Collider.GetWorldPose(out wheelPosition, out wheelRotation);

        wheel.Transform.position = wheelPosition;
        // Uses the collider's position but builds the rotation from the accumulated spin and the
        // collider's steerAngle, not from the pose rotation.
        wheel.Transform.localEulerAngles = new Vector3(wheel.Rotation, wheel.Collider.steerAngle, 0);
    }

    private void Initialize()
    {
        // Starts as true; any error below sets it false, while warnings leave it alone.
        IsInitialized = true;

        if (NumWheels < Wheels.Count)
        {
            Wheels.RemoveRange(NumWheels, Wheels.Count - NumWheels);
            Wheels.TrimExcess();
        }

        bool hasThrottleAxis = !string.IsNullOrEmpty(ThrottleAxisName);
        bool hasSteeringAxis = !string.IsNullOrEmpty(SteeringAxisName);
        bool hasEBrakeButton = !string.IsNullOrEmpty(EBrakeButtonName);

        bool hasTorque = false;
        bool hasSteering = false;

        bool hasInAirSpeeds = (InAirYawSpeed != 0) || (InAirPitchSpeed != 0) || (InAirRollSpeed != 0);

        if (hasThrottleAxis)
        {
            try
            {
                // Input.GetAxis throws for a name not set up in the Input Manager, so this call
                // only checks that the name exists.
                Input.GetAxis(ThrottleAxisName);
            }
            catch
            {
                Debug.LogError(string.Format("VehicleController: {0}'s throttle axis ({1}) is not a valid axis name.", gameObject.name, ThrottleAxisName));
                IsInitialized = false;
            }
        }

        if (hasSteeringAxis)
        {
            try
            {
                Input.GetAxis(SteeringAxisName);
            }
            catch
            {
                Debug.LogError(string.Format("VehicleController: {0}'s steering axis ({1}) is not a valid axis name.", gameObject.name, SteeringAxisName));
                IsInitialized = false;
            }
        }

        if (hasEBrakeButton)
        {
            try
            {
                Input.GetAxis(EBrakeButtonName);
            }
            catch
            {
                Debug.LogError(string.Format("VehicleController: {0}'s e-brake button ({1}) is not a valid button name.", gameObject.name, EBrakeButtonName));
                IsInitialized = false;
            }
        }

        // Walks the list as trimmed above, which may hold fewer than NumWheels entries.
        for (index = 0; index < Wheels.Count; index++)
        {
            WheelControl wheel = Wheels[index];
            if (wheel.Collider != null)
            {
                // WheelFrictionCurve is a struct, so this is a copy that WheelUpdate edits and
                // writes back.
                wheel.nomralStiffness = wheel.Collider.forwardFriction.stiffness;
                wheel.fwheelFrinctionCure = wheel.Collider.forwardFriction;
            }

            if (wheel.HasTorque)
            {
                if (wheel.Torque != 0)
                {
                    hasTorque = true;
                }
                else
                {
                    Debug.LogWarning(string.Format("VehicleController: {0}'s wheel #{1} is set to have torque but no torque value.", gameObject.name, index + 1));
                }
            }

            if (wheel.HasSteering)
            {
                if (wheel.SteerAngle != 0)
                {
                    hasSteering = true;
                }
                else
                {
                    Debug.LogWarning(string.Format("VehicleController: {0}'s wheel #{1} is set to have steering but no steer angle.", gameObject.name, index + 1));
                }
            }

            if (wheel.Transform == null)
            {
                Debug.LogWarning(string.Format("VehicleController: {0}'s wheel #{1} does not have an object.", gameObject.name, index + 1));
            }

            if (wheel.Collider == null)
            {
                Debug.LogError(string.Format("VehicleController: {0}'s wheel #{1} does not have a wheel collider.", gameObject.name, index + 1));
                // Update, OnGround and AlignWheel all use Collider without a null check, so a
                // missing collider stops the whole controller.
                IsInitialized = false;
            }
        }

        // The remaining checks only log warnings about settings that do not match.
        if (hasThrottleAxis && !hasTorque)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has a throttle axis but no wheels with torque.", gameObject.name));
        }

        if (!hasThrottleAxis && hasTorque)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has wheels with torque but no throttle axis.", gameObject.name));
        }

        if (hasSteeringAxis && !hasSteering)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has a steering axis but no wheels with steering angles.", gameObject.name));
        }

        if (!hasSteeringAxis && hasSteering)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has wheels with steering angles but no steering axis.", gameObject.name));
        }

        if (hasEBrakeButton && EBrakePower == 0)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has an e-brake button but no e-brake power.", gameObject.name));
        }

        if (!hasEBrakeButton && EBrakePower != 0)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has e-brake power but no e-brake button.", gameObject.name));
        }

        if (HasInAirControl && !hasInAirSpeeds)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has in-air control but has no in-air speeds.", gameObject.name));
        }

        if (!HasInAirControl && hasInAirSpeeds)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has in-air speeds but does not have in-air control.", gameObject.name));
        }

        if (LimitHorizontalVelocity && MaxHorizontalVelocity == 0)
        {
            Debug.LogWarning(string.Format("VehicleController: {0} has a maximum horizontal velocity of 0.", gameObject.name));
        }
    }

    /// <summary>
    /// True as soon as any wheel collider touches ground; an empty list gives false.
    /// </summary>
    private bool OnGround()
    {
        for (index = 0; index < Wheels.Count; index++)
        {
            if (Wheels[index].Collider.isGrounded)
            {
                return true;
            }
        }

        return false;
    }

    private void WheelUpdate(WheelControl wheel)
    {
        // Torque is scaled by the throttle axis: Torque 200 at axis 0.5 gives 100.
        wheel.Collider.motorTorque = wheel.Torque * CrossPlatformInputManager.GetAxis(ThrottleAxisName);

        if (wheel.HasEBrake)
        {
            // While the e-brake axis is non-zero, braking also sets forward stiffness to
            // EBrakeStiffness; at zero it restores the stiffness cached in Initialize.
            wheel.Collider.brakeTorque = EBrakePower * CrossPlatformInputManager.GetAxis(EBrakeButtonName);
            
            if (CrossPlatformInputManager.GetAxis(EBrakeButtonName) == 0)
            {
                wheel.fwheelFrinctionCure.stiffness = wheel.nomralStiffness;
                wheel.Collider.forwardFriction = wheel.fwheelFrinctionCure;
            }
            else
            {
                wheel.fwheelFrinctionCure.stiffness = EBrakeStiffness;
                wheel.Collider.forwardFriction = wheel.fwheelFrinctionCure;
            }
        }

        if (wheel.HasSteering)
        {
            // For example, SteerAngle 30 at axis -0.5 gives -15°.
            wheel.Collider.steerAngle = wheel.SteerAngle * CrossPlatformInputManager.GetAxis(SteeringAxisName);
        }
    }
}
