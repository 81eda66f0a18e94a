/*
 * Drives a WheelCollider car. Update turns the Vertical and Horizontal axes and the Jump button
 * into motor torque, steer angle and a brake flag. FixedUpdate then applies these to each axle
 * according to that axle's motor, steering and braking flags and moves the visual wheels to match
 * the colliders.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class AxleInfo
{
	public WheelCollider leftWheel;
	public WheelCollider rightWheel;
	public bool motor; // is this wheel attached to motor?
	public bool steering; // does this wheel apply steer angle?
	public bool braking; // does this wheel use braking?
}

public class SimpleCarController : MonoBehaviour
{
	public List<AxleInfo>  axleInfos; 
	public float maxMotorTorque;
	public float maxSteeringAngle;
	public float normalBrakeTorque;
	public float brakingBrakeTorque;
	public float motor;
	public float steering;
	public bool braking;

	// finds the corresponding visual wheel
	// correctly applies the transform
	public void ApplyLocalPositionToVisuals(WheelCollider collider)
	{
		// The visual wheel must be the collider's first child; a collider with no child is
		// skipped.
		if (collider.transform.childCount == 0) {
			return;
		}
		
		Transform visualWheel = collider.transform.GetChild(0);
		
		Vector3 position;
		Quaternion rotation;
		// GetWorldPose returns the wheel's world position after suspension travel and its rotation
		// including spin and steering.
		collider.GetWorldPose(out position, out rotation);

		visualWheel.transform.position = position;
		visualWheel.transform.rotation = rotation;
	}

	public void Update()
	{
		// Values scale with the axis. With maxMotorTorque 400, full forward gives 400, full
		// reverse gives -400 and a half push gives 200.
		motor = maxMotorTorque * Input.GetAxis("Vertical");
		steering = maxSteeringAngle * Input.GetAxis("Horizontal");
		braking = Input.GetButton("Jump");
	}

	public void FixedUpdate()
	{
		
		foreach (AxleInfo axleInfo in axleInfos) {
			if (axleInfo.steering) {
				axleInfo.leftWheel.steerAngle = steering;
				axleInfo.rightWheel.steerAngle = steering;
			}
			if (axleInfo.motor) {
				axleInfo.leftWheel.motorTorque = motor;
				axleInfo.rightWheel.motorTorque = motor;
			}
			// While Jump is held these axles get brakingBrakeTorque, and otherwise
			// normalBrakeTorque. Axles without the braking flag keep whatever brake torque they
			// already had.
			if (axleInfo.braking) {
				if (braking) {
					axleInfo.leftWheel.brakeTorque = brakingBrakeTorque ;
					axleInfo.rightWheel.brakeTorque = brakingBrakeTorque ;
				} else {
					axleInfo.leftWheel.brakeTorque = normalBrakeTorque;
					axleInfo.rightWheel.brakeTorque = normalBrakeTorque;
				}
			}
			ApplyLocalPositionToVisuals(axleInfo.leftWheel);
			ApplyLocalPositionToVisuals(axleInfo.rightWheel);
		}
	}
}
