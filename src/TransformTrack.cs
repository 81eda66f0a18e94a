/*
 * Each frame copies one transform's position and another's rotation onto the chosen current
 * transforms, multiplying each axis by a flag vector and working in local or world space for each
 * property. Rotation passes through Euler angles read in the 0..360 range. tempValue is scratch
 * shared by both steps, so after a frame with rotation tracking it holds the rotation angles.
 */
using UnityEngine;

//Position,Rotation同时可以设置过滤
public class TransformTrack : MonoBehaviour 
{
	public Vector3 tempValue;

	public Transform targetTrackPositionTransform;
	public Transform currentPositionTransform;
	public Vector3 targetPositionValue;
	public Vector3 trackPositionFlag = Vector3.one;
	public bool trackPositionUseLocalSpace;

	public Transform targetTrackRotationTransform;
	public Transform currentRotationTransform;
	public Vector3 targetRotaitionValue;
	public Vector3 trackRotationFlag = Vector3.one;
	public bool trackRotationUseLocalSpace;

	public void Reset()
	{
		// Unity calls Reset when the component is added or reset in the editor, so both outputs
		// default to this object.
		currentPositionTransform = transform;
		currentRotationTransform = transform;
	}
	public void Update()
	{
		if(currentPositionTransform != null && targetTrackPositionTransform != null)
		{
			if(trackPositionUseLocalSpace)
			{
				tempValue = targetTrackPositionTransform.localPosition;
				// A flag of 0 sets that axis to 0 rather than leaving it as it was, and -1 mirrors
				// it: target (3,4,5) with flags (1,0,1) gives (3,0,5).
				targetPositionValue.x = tempValue.x * trackPositionFlag.x;
				targetPositionValue.y = tempValue.y * trackPositionFlag.y;
				targetPositionValue.z = tempValue.z * trackPositionFlag.z;
				currentPositionTransform.localPosition = targetPositionValue;
			}
			else
			{
				tempValue = targetTrackPositionTransform.position;
				targetPositionValue.x = tempValue.x * trackPositionFlag.x;
				targetPositionValue.y = tempValue.y * trackPositionFlag.y;
				targetPositionValue.z = tempValue.z * trackPositionFlag.z;
				currentPositionTransform.position = targetPositionValue;
			}

		}
		if(currentRotationTransform != null && targetTrackRotationTransform != null)
		{
			if(trackRotationUseLocalSpace)
			{
				tempValue = targetTrackRotationTransform.localRotation.eulerAngles;
				targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;
				currentRotationTransform.localRotation = Quaternion.Euler(targetRotaitionValue);
			}
			else
			{
				tempValue = targetTrackRotationTransform.rotation.eulerAngles;
				targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;
				currentRotationTransform.rotation = Quaternion.Euler(targetRotaitionValue);
			}
		}

	}
}
