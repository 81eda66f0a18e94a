/*
 * A serializable snapshot of a transform's world position and rotation; SaveInfo writes it and
 * LoadInfo applies it back.
 */
using UnityEngine;

[System.Serializable]
public class TransformInfo{
    public Vector3 position;
    public Vector3 rotation;

    public void SaveInfo(Transform targetTransform)
    {
        position = targetTransform.position;
        // Stored as Euler angles, and Quaternion.Euler in LoadInfo restores the same orientation
        // even if the angle values differ from the ones originally set.
        rotation = targetTransform.transform.rotation.eulerAngles;
    }

    public void LoadInfo(Transform targetTransform)
    {
        targetTransform.position = position;
        targetTransform.transform.rotation = Quaternion.Euler(rotation);
    }
}
