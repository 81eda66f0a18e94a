/*
 * Applies adjustValue to position, rotation or scale by adding or multiplying, reading and writing
 * through CurrentValue. CurrentValue treats Self and Local alike as local values and any other
 * space as world values. Adjust runs from code, as in PivotBottomOffset, or from the context menu.
 */
using UnityEngine;

public class TransformAdjust : MonoBehaviour 
{
	public TransformProperties targetProperties;
	public TransformAdjustCalculation targetCaculation;
	public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;
	public Vector3 adjustValue;

	void Start()
	{
		
	}
	void Update()
	{
	}
	[ContextMenu("Adjust")]
	public void Adjust()
	{
		Vector3 result;
		Vector3 currentValue = CurrentValue;
		if (targetCaculation == TransformAdjustCalculation.Addition) {
			// Local addition adds straight onto the local vector or Euler angles, so a rotation of
			// (0,350,0) plus (0,20,0) becomes Euler (0,370,0), which is the same turn as 10.
			if (targetSpace == TransformAdjustSpace.Local) {
				result = adjustValue + currentValue;
				CurrentValue = result;
			} else if (targetSpace == TransformAdjustSpace.Self) {
				if (targetProperties == TransformProperties.Position) {
					// Self space moves along and turns about the object's own axes, which differs
					// from Local addition when the object is rotated within its parent.
					transform.Translate (adjustValue, Space.Self);
				} else if (targetProperties == TransformProperties.Rotaition) {
					transform.Rotate (adjustValue, Space.Self);
				} else {
					// Scale in Self or world space falls back to adding onto localScale through
					// CurrentValue.
					result = adjustValue + currentValue;
					CurrentValue = result;
				}
			} else {
				if (targetProperties == TransformProperties.Position) {
					transform.Translate (adjustValue, Space.World);
				} else if (targetProperties == TransformProperties.Rotaition) {
					transform.Rotate (adjustValue, Space.World);
				} else {
					result = adjustValue + currentValue;
					CurrentValue = result;
				}
			}
		} else if (targetCaculation == TransformAdjustCalculation.multiply) {
			// A component-wise product, so adjustValue (1,2,1) doubles the y of the position or
			// scale; for rotation it multiplies the Euler angles.
			result.x = currentValue.x * adjustValue.x;
			result.y = currentValue.y * adjustValue.y;
			result.z = currentValue.z * adjustValue.z;
			CurrentValue = result;
		}
	}
	public Vector3 CurrentValue
	{
		get{
			if(targetProperties == TransformProperties.Position)
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
					return transform.localPosition;
				}
				else
				{
					return transform.position;
				}
			}
			if(targetProperties == TransformProperties.Rotaition)
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
					return transform.localRotation.eulerAngles;
				}
				else
				{
					return transform.rotation.eulerAngles;
				}
					
			}
			if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
				return transform.localScale;
			}
			else
			{
				// Scale reads localScale in every space.
				return transform.localScale;
			}

		}
		set{
			if(targetProperties == TransformProperties.Position)
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
					transform.localPosition = value;
				}
				else
				{
					transform.position = value;
				}

			}
			else if(targetProperties == TransformProperties.Rotaition)
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
					transform.localRotation = Quaternion.Euler (value);
				}
				else
				{
					transform.rotation = Quaternion.Euler (value);
				}
			}
			else
			{
				if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local) {
					transform.localScale = value;
				}
				else
				{
					transform.localScale = value;	
				}

			}
		}
	}
}
