/*
 * Keeps a list of NpcCar-layer objects inside this trigger. When an object named CarMainTrigger
 * enters while that list is empty, it asks rootSystem to create a car here. An object named
 * ParkCube instead passes this trigger's position and angles to FreashPoint.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CreatCarTrigger : MonoBehaviour
{
	public EasyTrafficSystem rootSystem;
	public CurvySplineSegment target;
	public List<GameObject> occupyCars = new List<GameObject>();
	
	void Start ()
	{
		
	}
	
	public void GetTarget(CurvySpline road, float tf)
	{
		for (int i = 0; i <road.ControlPoints.Count ; i++)
		{
			// Picks the first control point at or past tf; if there is none, target keeps its old
			// value.
			if (road.ControlPoints[i].TF >= tf)
			{
				target = road.ControlPoints[i];
				return;
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer ("NpcCar") && occupyCars.Contains(other.gameObject))
		{
			occupyCars.Remove(other.gameObject);
		}
	}
	void ClearEmpty()
	{
		for (int i = 0; i < occupyCars.Count; i++)
		{
			if (occupyCars [i] == null) 
			{
				occupyCars.RemoveAt (i);
				// Stepping back rechecks the index that the removal shifted down. Destroyed cars
				// compare equal to null here, so they stop blocking creation.
				i--;
			}
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer ("NpcCar") && !occupyCars.Contains (other.gameObject)) 
		{
			occupyCars.Add (other.gameObject);
		}
		if (other.gameObject.name == "CarMainTrigger")
		{
			ClearEmpty ();
			if (occupyCars.Count == 0)
			{
				rootSystem.CreatCar (this);
			}
		}
		if (other.gameObject.name == "ParkCube")
		{
			rootSystem.FreashPoint (transform.position,transform.eulerAngles);
		}
	}
}
