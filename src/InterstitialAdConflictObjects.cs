/*
 * Gathers Transforms that must be hidden for an interstitial ad into one static list.
 * HideAllConflictObjects hides them by scaling them to zero, and this file never restores the
 * scale. Each OnEnable appends this component's list again, so an object enabled twice appears
 * twice. Destroyed entries are pruned only when HideAllConflictObjects runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class InterstitialAdConflictObjects : MonoBehaviour {

    public List<Transform> conflictObjects = new List<Transform>();

    void OnEnable()
    {
        AddConflictObjectToStaticList(this);
    }

    static List<Transform> allConflictObjects = new List<Transform>();


    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; here it seeds the list
    /// with this object's own transform.
    /// </summary>
    public void Reset()
    {
        conflictObjects.Add(transform);
    }

	// Use this for initialization
	void Start () {
	
	}

    void AddConflictObjectToStaticList(InterstitialAdConflictObjects conflict)
    {
        allConflictObjects.AddRange(conflict.conflictObjects);
    }

    public static void HideAllConflictObjects()
    {
        InterstitialAdConflictObjects.ClearNullElement(ref allConflictObjects);

        Debug.Log(typeof(InterstitialAdConflictObjects).ToString() + 
            "InterstitialAdConflictObjects --> HideAllConflictObjects : Count  " + allConflictObjects.Count + " --> Time : " + Time.time );

        for (int i = 0; i < allConflictObjects.Count; i++)
        {
            // Objects already at zero scale are left untouched.
            if(allConflictObjects[i] != null && allConflictObjects[i].localScale != Vector3.zero)
            {
                allConflictObjects[i].localScale = Vector3.zero;
            }
        }
    }

    static void ClearNullElement(ref List<Transform> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                list.RemoveAt(i);

                // Stepping back after RemoveAt makes the loop check the element that shifted into
                // index i.
                --i;
            }
        }
    }
}
