/*
 * Provides placement helpers for spawned objects. One destroys an instance in a way that works
 * both in the editor and in play mode. The others test whether a spot is free by casting vertical
 * lines against a layer mask at the spot and at four points around it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatrixMakerFactory : MonoBehaviour
{
    public Vector2 arealimitStart;
    public Vector2 arealimitEnd;
    public Vector2 minInterval;

    public float colliderRadiu = 1f;
    public float randomRange;

    public List<GameObject> instanceList = new List<GameObject>();
    public GameObject makerPrefab;


    public Transform positionAnchor;
    public Vector3 targetPosition;
    public LayerMask targetLayerMask;


    public void Reset()
    {
        this.gameObject.name = typeof(MatrixMakerFactory).ToString();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void DestoryInstance(GameObject targetObject)
    {
        // Destroy cannot be used outside play mode in the editor, so edit-time calls use
        // DestroyImmediate instead.
        if (!Application.isPlaying)
        {
            DestroyImmediate(targetObject);
        }
        else
        {
            Destroy(targetObject);

        }
    }

    public bool ISPositionCanPutAInstance(Vector3 targetPosition,float triggerDistance)
    {
        if(!ISPositionCanPutAInstance(targetPosition))
        {
            return false;
        }

        // The four extra probes lie triggerDistance away along world ±x and ±z; with distance 1 at
        // (5,0,5) they are (6,0,5), (4,0,5), (5,0,6) and (5,0,4), and a hit at any one of them
        // rejects the spot.
        if (!ISPositionCanPutAInstance(targetPosition+Vector3.right*triggerDistance))
        {
            return false;
        }

        if (!ISPositionCanPutAInstance(targetPosition - Vector3.right * triggerDistance))
        {
            return false;
        }

        if (!ISPositionCanPutAInstance(targetPosition + Vector3.forward * triggerDistance))
        {
            return false;
        }

        if (!ISPositionCanPutAInstance(targetPosition - Vector3.forward * triggerDistance))
        {
            return false;
        }


        return true;
    }

    public bool ISPositionCanPutAInstance(Vector3 targetPosition)
    {
        
        // The line runs from 100 units above to 100 units below the point, so any collider in the
        // mask within that vertical span blocks placement.
        if(Physics.Linecast(targetPosition+ Vector3.up*100,targetPosition-Vector3.up*100, targetLayerMask))
        {
            return false;
        }

        return true;
    }
}
