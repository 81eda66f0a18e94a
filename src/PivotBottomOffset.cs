/*
 * Finds the lowest vertex height of the object's mesh and moves the object vertically by adding to
 * its world position through a TransformAdjust, which is added when missing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PivotBottomOffset : MonoBehaviour 
{
	public float offset;
	public float lowest;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	[ContextMenu("CaculateOffset")]
	public void CaculateOffset()
	{
		MeshFilter meshCom = gameObject.GetComponent<MeshFilter> ();
		List<Vector3> vertices = new List<Vector3> ();
		vertices.AddRange (meshCom.sharedMesh.vertices);
		// Vertex heights are in the mesh's local space, without scale; an empty mesh leaves lowest
		// at float.MaxValue.
		lowest = float.MaxValue;
		for (int i = 0; i < vertices.Count; i++) {
			if (vertices [i].y < lowest) {
				lowest = vertices [i].y;
			}
		}
		offset = gameObject.transform.position.y - lowest;
	}
	[ContextMenu("MoveOffset")]
	public void MoveOffset()
	{
		MoveTargetOffset (offset);
	}
	[ContextMenu("MoveLower")]
	public void MoveLower()
	{
		MoveTargetOffset (lowest);
	}
	[ContextMenu("SetGroudPosition")]
	public void SetGroudPosition()
	{
		// Moving by -y - lowest leaves the object at y = -lowest. At y 5 with lowest -1 it moves
		// by -4 to y 1, and with unit scale and no rotation the lowest vertex then rests at 0.
		MoveTargetOffset (-transform.position.y - lowest);
	}
	public void MoveTargetOffset(float targetOffset)
	{
		TransformAdjust ta = gameObject.GetComponent<TransformAdjust> ();
		if (ta == null) {
			ta = gameObject.AddComponent<TransformAdjust> ();
		}
		ta.targetSpace = TransformAdjustSpace.World;
		ta.targetProperties = TransformProperties.Position;
		ta.targetCaculation = TransformAdjustCalculation.Addition;
		ta.adjustValue = Vector3.up * targetOffset;

		ta.Adjust ();
	}
}
