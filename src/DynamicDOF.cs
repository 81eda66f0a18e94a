/*
 * Each frame casts a ray of unlimited length along the origin's forward axis and moves the target
 * object to the hit point; on a miss the target stays where it was.
 */
using UnityEngine;

public class DynamicDOF : MonoBehaviour {
    public Transform origin;
    public GameObject target;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Ray ray = new Ray(origin.transform.position,origin.transform.forward);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(ray,out hit, Mathf.Infinity))
        {
            Debug.DrawRay(origin.transform.position, origin.transform.forward, Color.cyan);
            target.transform.position = hit.point;
        }
        else
        {
            Debug.DrawRay(origin.transform.position, origin.transform.forward, Color.cyan);
        }
	}
}
