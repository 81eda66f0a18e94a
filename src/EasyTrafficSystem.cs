/*
 * Spawns NPC cars along Curvy splines. An editor command walks each child spline and places
 * "CarTriggerPoint" prefabs every creatPointDistance units, each facing along the road and linked
 * back to this system. At runtime those points call CreatCar, which places a random car prefab at
 * the point with a random chance, up to maxNpc live cars. Start hides the road splines after 0.1 s
 * and allows spawning after 1 s.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class EasyTrafficSystem : MonoBehaviour {

    public float creatPointDistance = 10;
    public CurvySpline[] roads;
    public GameObject[] cars;
    public int maxNpc = 10;
    public List<NpcCar> npcList;
    public bool canUse = false;
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;
    public bool allStraightLines = false;  //所有路线都是直线

    void Start () {
        // Before SetCanUse runs, CreatCar returns at once, so nothing spawns during the first
        // second.
        Invoke("SetAllRoadNoActive", 0.1f);
        Invoke("SetCanUse", 1f);
    }

    void SetCanUse() {
        canUse = true;
    }

    void SetAllRoadNoActive() {
        for (int i = 0; i < roads.Length; i++) {
            roads[i].gameObject.SetActive(false);
        }
    }

    void ClearPoints() {
        CreatCarTrigger[] points = transform.GetComponentsInChildren<CreatCarTrigger>();
        for (int i = 0; i < points.Length; i++) {
            DestroyImmediate(points[i].gameObject);
        }

    }

    [ContextMenu("CreatPoint")]
    void CreatPoints() {
        ClearPoints();
        // Replaces the serialized road array with the child splines found now.
        roads = transform.GetComponentsInChildren<CurvySpline>();
        for (int i = 0; i < roads.Length; i++) {
            // Refreshing first makes the distance-to-TF conversions reflect the current control
            // points.
            roads[i].Refresh();
            float length = 0;
            // Points are placed at distances 0, 10, 20, ... while the converted TF stays below 1;
            // e.g. a 35-unit road with spacing 10 gets points at 0, 10, 20 and 30.
            float t = roads[i].DistanceToTF(length);
            while (t < 1) {
                GameObject point = (GameObject)Instantiate(Resources.Load("CarTriggerPoint"));
                point.name = "CarTriggerPoint";
                point.transform.parent = this.transform;
                point.GetComponent<CreatCarTrigger>().rootSystem = this;
                // The trigger resolves its own target from the spline and t before its position
                // and facing are set.
                point.GetComponent<CreatCarTrigger>().GetTarget(roads[i], t);
                point.transform.position = roads[i].ToWorldPosition(roads[i].GetExtrusionPoint(t));
                // With allStraightLines, a point faces the same way as its target when it has one;
                // otherwise, and in every other case, it faces along the spline tangent.
                if (allStraightLines) {
                    if (point.GetComponent<CreatCarTrigger>().target!=null) {
                        point.transform.forward = point.GetComponent<CreatCarTrigger>().target.transform.forward;
                    }
                    else {
                        point.transform.forward = roads[i].GetTangent(t);
                    }
                }
                else {
                    point.transform.forward = roads[i].GetTangent(t);
                }
                
                // creatPointDistance must be positive, or length never grows and the loop does not
                // end.
                length += creatPointDistance;
                t = roads[i].DistanceToTF(length);
            }
        }
    }

    public void FreashPoint(Vector3 targetPosition,Vector3 targetAngle) {
        oldCarPosition = targetPosition;
        oldCarAngle = targetAngle;
    }

    public void CreatCar(CreatCarTrigger creatPoint) {
        if (!canUse) {
            return;
        }
        // Values 0 to 30 skip, which is 31 of the 100 possible results, so about 69% of calls go
        // on to try a spawn.
        if (Random.Range(0,100) <=30) {
            return;
        }
        // Destroyed cars compare equal to null, and stepping i back after RemoveAt keeps the next
        // entry from being skipped, so the count checked against maxNpc is live cars only.
        for (int i = 0; i < npcList.Count; i++) {
            if (npcList[i]==null) {
                npcList.RemoveAt(i);
                i--;
            }
        }
        if (npcList.Count < maxNpc) {
            // cars must be non-empty and every prefab must carry an NpcCar.
            GameObject car = Instantiate(cars[Random.Range(0,cars.Length)]);
            car.transform.position = creatPoint.transform.position;
            car.transform.forward = creatPoint.transform.forward;
            car.GetComponent<NpcCar>().target = creatPoint.target;
            npcList.Add(car.GetComponent<NpcCar>());
        }
    }


    

	// Update is called once per frame
	void Update () {
	
	}
}
