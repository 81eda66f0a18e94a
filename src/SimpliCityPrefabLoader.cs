/*
 * Holds a list of prefabs and looks one up by exact object name; null entries are skipped, a
 * missing name returns null, and when names repeat the last match wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimpliCityPrefabLoader : MonoBehaviour {
    public List<GameObject> prefabList = new List<GameObject>();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public GameObject GetPrefabByName(string targetName)
    {
        GameObject tar = null;
        for (int i = 0; i < prefabList.Count; i++)
        {
            if (prefabList[i] != null && targetName == prefabList[i].name)
            {
                tar = prefabList[i];
            }
        }
        return tar;
    }
}
