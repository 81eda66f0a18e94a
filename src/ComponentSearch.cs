/*
 * Fills targetObjectList from a context-menu action with the GameObjects that carry a MeshFilter,
 * searching either the whole scene or only beneath the given roots.
 */
using System.Collections.Generic;
using UnityEngine;
public class ComponentSearch : MonoBehaviour {
    public System.Type targetType;
    public GameObject[] targetRoot;
    public string targetComponentName;
    public List<GameObject> targetObjectList = new List<GameObject>();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    [ContextMenu("GetObjectList")]
    public void GetObjectList ()
    {
        // Cleared first so that repeated runs replace the list instead of appending to it.
        targetObjectList.Clear();
        // An empty root array means a scene-wide search through FindObjectsOfType, which returns
        // components on active objects only.
        if (targetRoot.Length < 1)
        {
            MeshFilter[] meshFilter = GameObject.FindObjectsOfType<MeshFilter>();
            for(int x = 0 ; x < meshFilter.Length ; x++)
            {
                targetObjectList.Add(meshFilter[x].gameObject);
            }
        }
        else
        {
            for(int x = 0 ; x < targetRoot.Length ; x++)
            {
                // Nothing removes duplicates, so roots nested inside one another add the same
                // objects more than once.
                MeshFilter[] filters = targetRoot[x].GetComponentsInChildren<MeshFilter>();
                for (int y = 0 ; y <filters.Length ; y++)
                {
                    targetObjectList.Add(filters[y].gameObject);
                }
            }
        }
    }
}
