using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the trashcan prefabs that the levels are filled with. Each prefab's weight is the
/// trashWeight of its targetTranscan.
/// </summary>
public class TrashcanLoader : MonoBehaviour
{
    public List<TrashcanConnectInfo> trashcanPrefabs = new List<TrashcanConnectInfo>();

    /// <summary>
    /// A random prefab no heavier than maxWeight. When every prefab is heavier, the lightest one is
    /// given, so a wave always ends. Null only when there are no prefabs.
    /// </summary>
    public TrashcanConnectInfo GetRandomTrashcanPrefab(float maxWeight)
    {
        List<TrashcanConnectInfo> fitList = new List<TrashcanConnectInfo>();
        TrashcanConnectInfo lightest = null;
        for (int i = 0; i < trashcanPrefabs.Count; i++)
        {
            if (trashcanPrefabs[i] == null)
            {
                continue;
            }
            if (trashcanPrefabs[i].targetTranscan.trashWeight <= maxWeight)
            {
                fitList.Add(trashcanPrefabs[i]);
            }
            if (lightest == null || trashcanPrefabs[i].targetTranscan.trashWeight < lightest.targetTranscan.trashWeight)
            {
                lightest = trashcanPrefabs[i];
            }
        }
        if (fitList.Count == 0)
        {
            return lightest;
        }
        return fitList[Random.Range(0, fitList.Count)];
    }

    /// <summary>
    /// The weight of the heaviest prefab, 0 when there are none.
    /// </summary>
    public float GetMaximunTrashWeight()
    {
        float maxWeight = 0;
        for (int i = 0; i < trashcanPrefabs.Count; i++)
        {
            if (trashcanPrefabs[i] != null && trashcanPrefabs[i].targetTranscan.trashWeight > maxWeight)
            {
                maxWeight = trashcanPrefabs[i].targetTranscan.trashWeight;
            }
        }
        return maxWeight;
    }
}
