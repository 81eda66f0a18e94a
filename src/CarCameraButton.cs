using UnityEngine;

/// <summary>
/// Holds a camera name string set in the Inspector.
/// </summary>
public class CarCameraButton : MonoBehaviour 
{
	public string cameraName;
}
