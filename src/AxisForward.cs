/*
 * Each frame, and on the context menu entry, turns the object's forward toward the target with the
 * root's up as up, then rolls it rotationAdjust degrees about its own forward axis.
 */
using UnityEngine;
//沿着目标transform的y轴的方向
public class AxisForward : MonoBehaviour {
	public Transform targetTransform;
	public float rotationAdjust;
	void Update()
	{
		LookForwardWithAxis();
	}
	[ContextMenu("LookForwardWithAxis")]
	public void LookForwardWithAxis()
	{
		if(targetTransform == null)
			return;
		transform.LookAt(targetTransform,transform.root.up);
		transform.Rotate(0,0,rotationAdjust,Space.Self);
	}
}
