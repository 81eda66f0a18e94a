/*
 * Tracks which objects named "ParkCube" are inside this trigger, ignoring other colliders and
 * repeated enters. hitCount is how many there are, and target is the most recently entered one
 * still inside, or null when there are none.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 停车区触发器
/// </summary>
public class ParkTriger : MonoBehaviour
{
    public List<Transform> triggerInList = new List<Transform>();

    public int hitCount
    {
        get { return triggerInList.Count; }
    }

    public Transform target
    {
        get
        {
            if (hitCount > 0)
            {
                // Entries are added at the end of the list, so the last entry is the latest
                // arrival still present.
                return triggerInList[hitCount - 1];
            }
            return null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            if (!triggerInList.Contains(other.transform))
            {
                triggerInList.Add(other.transform);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            if (triggerInList.Contains(other.transform))
            {
                triggerInList.Remove(other.transform);
            }
        }
    }
}
