using UnityEngine;

/// <summary>
/// Looks up a SmoothFollow on the same GameObject at Start.
/// </summary>
public class CarBackCameraDeal : MonoBehaviour 
{
	public bool useAngel;

	SmoothFollow followcamera;

	// Use this for initialization
	void Start () 
	{
		followcamera = GetComponent<SmoothFollow>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
