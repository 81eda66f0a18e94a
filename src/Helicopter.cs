/*
 * Flies a Rigidbody from input axes, with all work done in FixedUpdate while isCanUse is true. In
 * Land state, holding LeftVertical below zero ramps powerValue up to 1, which switches to Fly,
 * turns gravity off and starts an endless bobbing tween on body. In Fly state, the axes push the
 * Rigidbody as accelerations, tilt body for show, and add yaw torque. A torque pulls roll and
 * pitch back toward level, and total speed is capped. Each step ends with LandDetect, which
 * returns to Land when ground is close below and LeftVertical is positive.
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;

public class Helicopter : MonoBehaviour {
	public enum HelicoperState
	{
		Land,
		Fly
	}

	/// <summary>
	/// While this is false FixedUpdate returns at once, so power, forces and the landing check all
	/// stop.
	/// </summary>
	public bool isCanUse = false;
	/// <summary>
	/// Kept between 0 and 1 and read by Airscrew and HelicopterAudioCtrl. It changes only in Land
	/// state, so it stays at 1 for the whole flight.
	/// </summary>
	public float powerValue = 0f;
	public Rigidbody rigibody;
    public Transform body;
    public HelicoperState state = HelicoperState.Land;
	/// <summary>
	/// Power gained or lost per second; 0.1 takes ten seconds from 0 to full.
	/// </summary>
	public float powerSpeed = 0.1f;
	public float changeToFlyStateTime = 1f;
	public float force = 1000;
	public float upAcceleration = 200;
	public float sideAcceleration = 200;
	public float forwardAcceleration = 200;
	public float maxSpeed = 10;
	public float stableValue = 0.0001f;
	public float landDetectDistance = 1f;

	public Vector3 bodyAngle = Vector3.zero;

    void Start () {
        rigibody = GetComponent<Rigidbody>();
    }

	void LateUpdate()
	{
	}

    // Update is called once per frame
    void Update () {
    }

	/// <summary>
	/// Casts a ray straight down from the helicopter's position, up to landDetectDistance long. A
	/// hit plus a positive LeftVertical counts as landing. The debug line is red on a hit and green
	/// otherwise.
	/// </summary>
	void LandDetect()
	{
        RaycastHit hit;
        if (Physics.Raycast(transform.position, Vector3.down, out hit, landDetectDistance))
        {
            Debug.DrawLine(transform.position, transform.position + Vector3.down * landDetectDistance, Color.red);
            if (CrossPlatformInputManager.GetAxis("LeftVertical") > 0)
            {
                // Stops the bobbing loop started when entering Fly, so body no longer moves on its
                // own.
                body.DOKill();
                state = HelicoperState.Land;
                rigibody.useGravity = true;
            }
        }
        else
        {
            Debug.DrawLine(transform.position, transform.position + Vector3.down * landDetectDistance, Color.green);
        }
	}

	void FixedUpdate()
	{
        if (!isCanUse)
        {
            return;
        }
        if (state == HelicoperState.Land)
		{
            if (CrossPlatformInputManager.GetAxis("LeftVertical") < 0)
            {
                powerValue = Mathf.MoveTowards(powerValue, 1, powerSpeed * Time.deltaTime);
                // MoveTowards returns exactly 1 once the step reaches the target, so this equality
                // test does fire.
                if (powerValue == 1)
                {
                    state = HelicoperState.Fly;
                    rigibody.useGravity = false;
                    // Loops forever, moving body to local Y 0.5 and back over one second each way.
                    body.DOLocalMoveY(0.5f, 1f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
                }
            }
            else
            {
                powerValue = Mathf.MoveTowards(powerValue, 0, powerSpeed * Time.deltaTime);
            }
		}
        if (state == HelicoperState.Fly)
        {
            // Pushes against transform.up, so the negative LeftVertical that powered up also
            // climbs. Axis -1 gives 200 m/s² upward, and a positive axis pushes down.
            rigibody.AddForce(-transform.up * upAcceleration * CrossPlatformInputManager.GetAxis("LeftVertical"), ForceMode.Acceleration);
            // Only the visual body tilts: roll eases toward -30° × Horizontal at rate 2, and pitch
            // toward 30° × Vertical at rate 1.
            bodyAngle.z = Mathf.Lerp(bodyAngle.z, -30f * CrossPlatformInputManager.GetAxis("Horizontal"), 2f * Time.deltaTime);
            bodyAngle.x = Mathf.Lerp(bodyAngle.x, 30f * CrossPlatformInputManager.GetAxis("Vertical"), 1f * Time.deltaTime);
            body.localEulerAngles = bodyAngle;
            rigibody.AddForce(transform.right * CrossPlatformInputManager.GetAxis("Horizontal") * sideAcceleration, ForceMode.Acceleration);
            rigibody.AddForce(transform.forward * CrossPlatformInputManager.GetAxis("Vertical") * forwardAcceleration, ForceMode.Acceleration);
            rigibody.AddTorque(new Vector3(0, CrossPlatformInputManager.GetAxis("LeftHorizontal") * 1f, 0), ForceMode.Acceleration);
            
            // The tilt back to level, from -180 to 180 degrees: zero when level, largest upside down.
            Vector3 angles = transform.eulerAngles + Vector3.one * 180f;
            Vector3 targetRotation = Vector3.one * 180f - new Vector3(Mathf.Repeat(angles.x, 360f), Mathf.Repeat(angles.y, 360f), Mathf.Repeat(angles.z, 360f));
            if (targetRotation.z > 0)
            {
                // Torque grows with the error, so a 10° roll with stableValue 0.0001 adds 0.001 to
                // angular velocity each step. Yaw (Y) gets no correction.
                rigibody.AddTorque(transform.forward * targetRotation.z * stableValue, ForceMode.VelocityChange);
            }
            if (targetRotation.z < 0)
            {
                rigibody.AddTorque(transform.forward * targetRotation.z * stableValue, ForceMode.VelocityChange);
            }
            if (targetRotation.x > 0)
            {
                rigibody.AddTorque(transform.right * targetRotation.x * stableValue, ForceMode.VelocityChange);
            }
            if (targetRotation.x < 0)
            {
                rigibody.AddTorque(transform.right * targetRotation.x * stableValue, ForceMode.VelocityChange);
            }
            // Scales velocity down to maxSpeed while keeping its direction.
            if (rigibody.velocity.magnitude > maxSpeed)
            {
                rigibody.velocity = rigibody.velocity.normalized * maxSpeed;
            }
        }
        LandDetect();
    }
}
