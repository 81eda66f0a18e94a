/*
 * Keeps a shared static list of pose markers under one parent object and snaps components to them.
 * SearchWorldFixedLocations records the position and rotation of each active TransformLocationPair
 * into a marker named after its GameObject. On Start, a DynamicLocation component moves to the
 * nearest marker whose name equals its locationKeyWords, and the list is built first if it is
 * empty or the parent is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
public class TransformLocationPair : MonoBehaviour {

    public enum LocationType
    {
        WorldFixedLocation,
        DynamicLocation
    }
    public static List<Transform> locations = new List<Transform>();
    public static Transform locationParent = null;
    public LocationType targetLocationType;
    public string locationKeyWords;
    public bool ignoreHeight =true;

    public void Start () {
		AdjustLocation();
	}



    [ContextMenu("SearchWorldFixedLocations")]
    public void SearchWorldFixedLocations()
    {
        if(locationParent == null)
        {
            // The parent is created on first use and shared by every component through the static
            // field.
            locationParent = new GameObject(typeof(TransformLocationPair).ToString() +"Parent").transform;
        }
        locations.Clear();
        // Starts from the markers that already sit under the parent and reuses them slot by slot.
        for(int x = 0 ; x < locationParent.childCount ; x++)
        {
           locations.Add(locationParent.GetChild(x));
        }
        List<TransformLocationPair> list = new List<TransformLocationPair>();
        list.AddRange(GameObject.FindObjectsOfType<TransformLocationPair>());
       
        Transform tempTF= null;
        // Components of either location type are recorded here, not only WorldFixedLocation ones.
        for( int x = 0 ; x <list.Count ; x++)
        {
            if(x >= locations.Count)
            {
                locations.Add(null);
            }
            if(locations[x] == null)
            {
                // An empty slot gets a new child, named by the keywords for now but renamed just
                // below.
                tempTF = (new GameObject(list[x].locationKeyWords)).transform;
                tempTF.parent =locationParent;
                locations[x] = tempTF;
            }
            tempTF = locations[x];
            // Markers take the source object's name, and that name is what SearchTargetLocation
            // compares keywords against.
            tempTF.name = list[x].transform.name;
            SetTransform(tempTF,list[x].transform);
        }
        // Markers beyond the component count are removed, and stepping x back rechecks the entry
        // that shifted into this index; null entries are left in place.
        for(int x = list.Count ; x < locations.Count ; x++)
        {
            if(locations[x] != null)
            {
                GameObject.Destroy(locations[x].gameObject);
                locations.RemoveAt(x);
                x -= 1;
            }
        }
    }

    public Transform SearchTargetLocation(Transform currentPosition, bool ignoreHeight,string targetKeyWords)
    {
        List<Transform> matches = new List<Transform>();
        Transform nearest = null;
        // The list goes through ExtensityMethod.ClearNullItem before use, and is rebuilt when it
        // is empty or the parent is gone.
        ExtensityMethod.ClearNullItem(ref locations);
        if(locations.Count == 0 || locationParent == null)
        {
            SearchWorldFixedLocations();
        }
        for ( int x = 0 ; x < locations.Count ; x++)
        {
            if (locations[x].name == targetKeyWords)
            {
                if (!matches.Contains(locations[x]))
                {
                    matches.Add(locations[x]);
                }
            }
        }
        Vector3 compareValue = Vector3.zero;
        float nearestValue = float.MaxValue;
        for (int x = 0 ; x  < matches.Count ; x++)
        {
            compareValue = (matches[x].position-currentPosition.position);
            if (ignoreHeight)
            {
                compareValue.y = 0;
            }
            // Example: from (0,5,0), a marker at (3,5,4) is 5 away and one at (0,12,1) is 7.07
            // away; with height ignored the second is only 1 away, so ignoreHeight changes the
            // pick from the first marker to the second.
            if(compareValue.magnitude<nearestValue)
            {
                nearestValue = compareValue.magnitude;
                nearest = matches[x];
            }
        }
        // Returns null when no marker name matches.
        return nearest;
    }
    [ContextMenu("AdjustLocation")]
    public void AdjustLocation()
    {
        // WorldFixedLocation components never move here; they only serve as sources for markers.
        if(targetLocationType == LocationType.DynamicLocation)
        {
            Transform location = SearchTargetLocation(transform, ignoreHeight, locationKeyWords);
            if(location != null)
            {
                SetTransform(transform,location);
            }
        }  
    }

    public void SetTransform(Transform target,Transform source)
    {
        target.position = source.position;
        target.rotation = source.rotation;
    }


   
}
