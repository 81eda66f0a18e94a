using UnityEngine;

/// <summary>
/// One named camera preset of SmoothFollow. ChangeCameraByName copies every field onto the
/// camera, the name into cameraName.
/// </summary>
[System.Serializable]
public class SmoothFollowData
{
    public string name = "Camera1";
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping;
    public float rotationDamping;
    public float distanceScale = 1f;
    public float angleOffset = 0f;
    public Vector3 positionOffset;
    public Vector3 rotationOffset;
    public bool isDetectWall;
    public LayerMask cullLayer;
}
