/*
 * Keeps this camera behind and above a target, with damped yaw and height, and can switch between
 * named presets kept in cameraList. UpdateCamera places the camera distance*distanceScale behind
 * the target's yaw and looks at the target. It also eases a child named AnchorPoint toward
 * positionOffset and rotationOffset. When wall detection is on, a linecast from the target sets
 * crossWallOffset, which later calls use to pull the anchor in front of the blocking surface. Only
 * one of LateUpdate, Update or FixedUpdate runs UpdateCamera, chosen by updateType.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
public class SmoothFollow : MonoBehaviour
{
	public SmoothFollowUpdateType updateType;

	// The target we are following
	[SerializeField]
	public Transform target;
	[SerializeField]
	public float distance = 10.0f;
	[SerializeField]
	public float height = 5.0f;
	[SerializeField]
	public float heightDamping;
	[SerializeField]
	public float rotationDamping;
	[SerializeField]
	public float distanceScale = 1f;
	[SerializeField]
	public float angleOffset = 0f;
	public Vector3 positionOffset;
	public Vector3 rotationOffset;

	public bool isDetectWall;
	public LayerMask cullLayer;
	public Vector3 crossWallOffset = Vector3.zero;

	public List<SmoothFollowData> cameraList;

	public string cameraName = "Camera1";

	//stored anchor point
	private Transform AnchorPoint;

	void Start()
	{

	}

	/// <summary>
	/// Linear search that returns the first preset whose name matches, or null when none does.
	/// </summary>
	public SmoothFollowData ReturnCamera(string getCameraName)
	{
		for (int i = 0; i < cameraList.Count; i++)
		{
			if (cameraList[i].name == getCameraName)
			{
				return cameraList[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Replaces every matching entry, not only the first. An unknown name changes nothing.
	/// </summary>
	public void FreashCameraData(string getCameraName, SmoothFollowData newData)
	{
		for (int i = 0; i < cameraList.Count; i++)
		{
			if (cameraList[i].name == getCameraName)
			{
				cameraList[i] = newData;
			}
		}
	}
	SmoothFollowData sfdsave;
	/// <summary>
	/// Stores the preset now and passes the FadeChange method name to FadeEffect.DoFade. The
	/// settings are copied only when FadeChange runs, so the stored preset must not be changed
	/// before then.
	/// </summary>
	public void ChangeCameraByNameWithFade(string getCameraName,float ftime = 0.5f,float keeptime = 0)
	{
		sfdsave = ReturnCamera(getCameraName);
		FadeEffect.DoFade(ftime, gameObject, "FadeChange",keeptime);
	}

	/// <summary>
	/// A null stored preset, from an unknown name, only logs a message and keeps the current
	/// settings.
	/// </summary>
	void FadeChange()
	{
		if (sfdsave != null)
		{
			cameraName = sfdsave.name;
			distance = sfdsave.distance;
			height = sfdsave.height;
			heightDamping = sfdsave.heightDamping;
			rotationDamping = sfdsave.rotationDamping;
			distanceScale = sfdsave.distanceScale;
			angleOffset = sfdsave.angleOffset;
			positionOffset = sfdsave.positionOffset;
			rotationOffset = sfdsave.rotationOffset;
			isDetectWall = sfdsave.isDetectWall;
			cullLayer.value = sfdsave.cullLayer.value;
			crossWallOffset = Vector3.zero;
		}
		else
		{
			Debug.Log("没有这个名字的摄像头.");
		}
	}

	/// <summary>
	/// Copies the preset at once and returns false for an unknown name. crossWallOffset is cleared
	/// so a wall offset from the old preset doesn't carry over.
	/// </summary>
	public bool ChangeCameraByName(string getCameraName)
	{
		SmoothFollowData sfd = ReturnCamera(getCameraName);
		if (sfd != null)
		{
			cameraName = sfd.name;
			distance = sfd.distance;
			height = sfd.height;
			heightDamping = sfd.heightDamping;
			rotationDamping = sfd.rotationDamping;
			distanceScale = sfd.distanceScale;
			angleOffset = sfd.angleOffset;
			positionOffset = sfd.positionOffset;
			rotationOffset = sfd.rotationOffset;
			isDetectWall = sfd.isDetectWall;
			cullLayer.value = sfd.cullLayer.value;
			crossWallOffset = Vector3.zero;
			return true;
		}
		else
		{
			Debug.Log("没有这个名字的摄像头.");
			return false;
		}
	

	}

	public void UpdateCamera(bool ignoreTimedeltaTime = false)
	{
		if (!target)
			return;

		// ignoreTimedeltaTime snaps the anchor to positionOffset without crossWallOffset.
		// Otherwise the anchor closes a 10*deltaTime share of the gap per call, for example 0.2 at
		// 0.02 s.
		if (AnchorPoint)
		{
			if (ignoreTimedeltaTime)
			{
				AnchorPoint.localPosition = positionOffset;
				AnchorPoint.localRotation = Quaternion.Euler(rotationOffset);
			}
			else
			{
				AnchorPoint.localPosition = Vector3.Lerp(AnchorPoint.localPosition, positionOffset + crossWallOffset, 10 * Time.deltaTime);

				AnchorPoint.localRotation = Quaternion.Lerp(AnchorPoint.localRotation, Quaternion.Euler(rotationOffset), 10 * Time.deltaTime);
			}

		}
		else
		{
			// The anchor is looked up on the first call with a target, so that call doesn't move
			// it.
			AnchorPoint = transform.FindChild("AnchorPoint").transform;
		}

		// Target height comes from height*distanceScale. For height 5 and scale 1 it is 5 above
		// the target.
		float wantedRotationAngle = target.eulerAngles.y + angleOffset;
		float wantedHeight = target.position.y + (height * distanceScale);

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;


		//Damp the rotation around Y axis
		if (ignoreTimedeltaTime)
		{
			currentRotationAngle = wantedRotationAngle;
		}
		else
		{
			// Each call covers rotationDamping*deltaTime of the remaining yaw. LerpAngle takes the
			// short way around the 0/360 wrap.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		}
		//Damp the height
		if (ignoreTimedeltaTime)
		{
			currentHeight = wantedHeight;
		}
		else
		{
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		}

		//Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		//Set the position of the camera on the x-z plane to:
		//distance meters behind the target (real distance);
		transform.position = target.position;
		// With yaw 0, distance 10 and scale 1, the camera ends up 10 units toward -z from the
		// target. The height is replaced on the next line.
		transform.position -= currentRotation * Vector3.forward * distance * distanceScale;

		//Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		//Always look at the target
		transform.LookAt(target);

		//检测墙体穿过
		if (isDetectWall)
		{
			RaycastHit hit;
			// The line runs from the target to the camera position plus positionOffset, so a solid
			// wall between them counts. Trigger colliders are ignored.
			if (Physics.Linecast(target.position, transform.position + positionOffset, out hit, cullLayer) && !hit.collider.isTrigger)
			{
				// Stored in camera-local space minus positionOffset. That way positionOffset plus
				// crossWallOffset, which the anchor eases toward, equals the hit point.
				crossWallOffset = transform.InverseTransformPoint(hit.point) - positionOffset;
			}
			else
			{
				crossWallOffset = Vector3.zero;
			}
		}
	}

	void LateUpdate()
	{
		if (updateType == SmoothFollowUpdateType.LateUpdate)
		{
			UpdateCamera();
		}
	}
	void Update()
	{
		if (updateType == SmoothFollowUpdateType.Update)
		{
			UpdateCamera();
		}
	}
	void FixedUpdate()
	{
		if (updateType == SmoothFollowUpdateType.FixedUpdate)
		{
			UpdateCamera();
		}
	}
}
