/*
 * Holds the segments a car may continue to from this point; GetNextTarget picks one uniformly and
 * the gizmos draw a green line to each one.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class TrafficPointInfo : MonoBehaviour {

    public List<CurvySplineSegment> nextSegments = new List<CurvySplineSegment>();
	
    public CurvySplineSegment GetNextTarget() {
        // The int overload excludes the upper bound, so each entry has the same chance; the list
        // must not be empty.
        return nextSegments[Random.Range(0, nextSegments.Count)];
    }


    void OnDrawGizmos() {
        Gizmos.color = new Color(0,1,0,0.5f);
        for (int i = 0; i < nextSegments.Count; i++) {
            if (nextSegments[i]!=null) {
                Gizmos.DrawLine(transform.position,nextSegments[i].transform.position);
            }
        }
    }

}
