/*
 * Keeps pools of boarding and alighting spots, hides every spot at Start, and hands out one random
 * spot per call by moving it from the empty list to the used list. Each method returns null once
 * its pool is empty, and nothing here moves a spot back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeoplePositions : MonoBehaviour {
    public List<Transform> emptyGetInPosition = new List<Transform>();
    public List<Transform> usedGetInPositionList = new List<Transform>();
    public List<Transform> emptyGetOffPosition = new List<Transform>();
    public List<Transform> usedGetOffPositionList = new List<Transform>();

    void Start()
    {
        for (int i = 0; i < emptyGetInPosition.Count; i++)
        {
            emptyGetInPosition[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < emptyGetOffPosition.Count; i++)
        {
            emptyGetOffPosition[i].gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }

    public Transform RandomGetInPosition()
    {
        Transform result = null;
        if (emptyGetInPosition.Count > 0)
        {
            // Each remainder is equally likely; e.g. Count 3 draws 0 to 299, and each of 0, 1 and
            // 2 comes up 100 times.
            result = emptyGetInPosition[Random.Range(0, emptyGetInPosition.Count * 100) % emptyGetInPosition.Count];
            // Moving the spot to the used list keeps it from being handed out again.
            usedGetInPositionList.Add(result);
            emptyGetInPosition.Remove(result);
        }
        return result;
    }

    public Transform RandomGetOffPosition()
    {
        Transform result = null;
        if (emptyGetOffPosition.Count > 0)
        {
            result = emptyGetOffPosition[Random.Range(0, emptyGetOffPosition.Count * 100) % emptyGetOffPosition.Count];
            usedGetOffPositionList.Add(result);
            emptyGetOffPosition.Remove(result);
        }
        return result;
    }
}
