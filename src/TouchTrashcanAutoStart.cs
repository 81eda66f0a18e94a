/*
 * Sets the linked trashcan's isStay while a collider tagged TrashTrigger is in trigger contact,
 * and clears it on exit.
 */
using UnityEngine;

public class TouchTrashcanAutoStart : MonoBehaviour {

    public TrashcanConnectInfo trashcan;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "TrashTrigger")
        {
            trashcan.isStay = true;
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "TrashTrigger")
        {
            trashcan.isStay = false;
        }
    }
}
