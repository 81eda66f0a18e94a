/*
 * An editor tool whose context-menu commands record the local poses of the CurrentRecoverPos
 * markers into autoGenerate[currentType], spawn createObjectes[currentType] at each recorded pose
 * whose SelectPos flag is true, and destroy those spawned objects again. The commands depend on
 * that order: CreatePos refuses to run before any pose is recorded, and ClearPos only removes
 * objects listed by CreatePos. currentType indexes both autoGenerate and createObjectes, so the
 * two lists must line up.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AutoCreatePosition{
    public GameObject createObject;
    public List<Vector3> positionInfo = new List<Vector3>();
    public List<Quaternion> rotationInfo = new List<Quaternion>();
    public List<GameObject> CreatePosition = new List<GameObject>();
}

[System.Serializable]
public class CreateCarParkPosition:MonoBehaviour {

    public int currentType;
    public bool isRandom;
    public List<GameObject> createObjectes = new List<GameObject>();
    public List<AutoCreatePosition> autoGenerate = new List<AutoCreatePosition>();
    public List<Transform> CurrentRecoverPos = new List<Transform>();
    public List<bool> SelectPos = new List<bool>();

    [ContextMenu("记录点")]
    public void RecoverPos()
    {
        AutoCreatePosition temp = autoGenerate[currentType];
        for (int i = 0; i < CurrentRecoverPos.Count; i++)
        {
            // Grows both lists so index i exists; entries past the marker count are kept, e.g. 5
            // recorded poses and 3 markers overwrite poses 0 to 2 and leave 3 and 4.
            if (i >=temp.positionInfo.Count)
            {
                temp.positionInfo.Add(Vector3.zero);
            }
            if (i >=temp.rotationInfo.Count)
            {
                temp.rotationInfo.Add(Quaternion.identity);
            }
            temp.positionInfo[i] = CurrentRecoverPos[i].localPosition;
            temp.rotationInfo[i] = CurrentRecoverPos[i].localRotation;
        }

    }

    [ContextMenu("创建物体")]
    public void CreatePos()
    {
        AutoCreatePosition temp = autoGenerate[currentType];
        if (temp.positionInfo.Count == 0)
        {
            Debug.LogError("请先记录点!");
            return;
        }
        // Runs over the shorter of SelectPos and positionInfo; e.g. 4 flags and 6 poses consider
        // only poses 0 to 3. Repeated runs spawn more copies without clearing the earlier ones.
        for (int i = 0; i < SelectPos.Count && i < temp.positionInfo.Count; i++)
        {
            if (SelectPos[i] == true)
            {
                GameObject createobj =Instantiate(createObjectes[currentType]);
                createobj.transform.SetParent(transform);
                createobj.transform.localPosition =temp.positionInfo[i];
                createobj.transform.localRotation = temp.rotationInfo[i];
                temp.CreatePosition.Add(createobj);
            }
        }
    }

    [ContextMenu("清空")]
    public void ClearPos()
    {
        AutoCreatePosition temp = autoGenerate[currentType];
        while (temp.CreatePosition.Count > 0)
        {
            var tempremove = temp.CreatePosition[0];
            temp.CreatePosition.Remove(temp.CreatePosition[0]);
            // DestroyImmediate is needed because these commands run in the editor, where deferred
            // Destroy is not allowed.
            DestroyImmediate(tempremove);
        }
    }
}
