/*
 * Holds the trash rigidbody kinematic while at least one ground object is registered, and releases
 * it when the last one is removed. Hitting anything on the Ground layer also makes it kinematic.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrashcanAutoDrop : MonoBehaviour {

    public GameObject collider;
    public Rigidbody trashrigi;

    bool isGround;
    public List<GameObject> grounds = new List<GameObject>();

    void Start()
    {
        if (!trashrigi)
        {
            trashrigi = GetComponent<Rigidbody>();
        }
    }

    public void AddGround(GameObject ground)
    {
        // Duplicates are refused, so one RemoveGround call removes a ground completely.
        if (!grounds.Contains(ground))
        {
            grounds.Add(ground);
            
        }
        trashrigi.isKinematic = true;
    }

    public void RemoveGround(GameObject ground)
    {
        grounds.Remove(ground); 
        // The count check runs even when the object wasn't registered, so removing from an empty
        // list also releases the body.
        if (grounds.Count <= 0)
        {
            trashrigi.isKinematic = false;

        }
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            if (!trashrigi.isKinematic) {
                trashrigi.isKinematic = true;
            }
        }
    }
}
