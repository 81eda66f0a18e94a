/*
 * Rounds the local position, rotation angles and scale to multiples of per-axis units, one
 * property per context menu entry or all three at once.
 */
using UnityEngine;

public class SnapTransformValue : MonoBehaviour 
{
	public Vector3 localPositionSnapUnit;
	public Vector3 localRotationSnapUnit;
	public Vector3 localScaleSnapUnit;

	[ContextMenu("SnapValue")]
	public void SnapValue()
	{
		SnapLocalPosition ();
		SnapLocalRotaiton ();
		SnapLocalScale ();
	}
	[ContextMenu("SnapLocalPosition")]
	public void SnapLocalPosition()
	{
		transform.localPosition = snapVector3 (transform.localPosition, localPositionSnapUnit);
	}
	[ContextMenu("SnapLocalRotaiton")]
	public void SnapLocalRotaiton()
	{
		// Snaps the Euler angles as read back, which lie in 0..360.
		transform.localRotation = Quaternion.Euler(snapVector3(transform.localRotation.eulerAngles,localRotationSnapUnit));
	}
	[ContextMenu("SnapLocalScale")]
	public void SnapLocalScale()
	{
		transform.localScale = snapVector3 (transform.localScale, localScaleSnapUnit);
	}

	public static Vector3 snapVector3(Vector3 targetValue,Vector3 snapVector3Unit)
	{
		targetValue.x = snapFloat (targetValue.x, snapVector3Unit.x);
		targetValue.y = snapFloat (targetValue.y, snapVector3Unit.y);
		targetValue.z = snapFloat (targetValue.z, snapVector3Unit.z);
		return targetValue;
	}
	public static float snapFloat(float targetValue, float snapFloatUnit)
	{
		// A unit of zero or less leaves the axis untouched.
		if (snapFloatUnit > 0) {
			float oldValue = targetValue;
			// Truncates toward zero, then steps one unit when the remainder exceeds half. With
			// unit 5, 8 goes to 5 and then 10, -8 goes to -5 and then -10, and 7.5 stays at 5, so
			// halves round toward zero.
			targetValue = ((int)(targetValue / snapFloatUnit)) * snapFloatUnit;
			if (oldValue - targetValue > snapFloatUnit * 0.5f) {
				targetValue += snapFloatUnit;
			}
			if (oldValue - targetValue < -snapFloatUnit * 0.5f) {
				targetValue -= snapFloatUnit;
			}
		}
		return targetValue;
	}
}
