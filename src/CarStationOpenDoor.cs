/*
 * Plays the opening tween the first time a collider on a layer in triggerLayer enters the trigger,
 * and records that object in enterobj without duplicates. isOpen is never reset here, so later
 * entries do not replay it.
 */
using UnityEngine;
using System.Collections.Generic;
public class CarStationOpenDoor : MonoBehaviour {
    public List<GameObject> enterobj = new List<GameObject>();
    public UITween openanim;
    public float closetime;
    public LayerMask triggerLayer= -1;
    void Start () {
	
	}

    public bool isOpen;
    GameObject CurrentOBJ;
    void OnTriggerEnter(Collider coll)
    {
        // Tests the object's layer bit against the mask; e.g. layer 8 is bit 256, and the default
        // -1 matches every layer.
        if((triggerLayer.value & (1 << coll.gameObject.layer)) != 0)
        {
            if (isOpen == false)
            {
                isOpen = true;
                openanim.Show();
                CurrentOBJ = coll.gameObject;
                if (!enterobj.Contains(coll.gameObject))
                {
                    enterobj.Add(CurrentOBJ);
                }
            }
        }

    }

    public void CloseDoor()
    {
    }

    void Update () {
	
	}
}
