/*
 * Switches tempMatrix between two stored scales whenever targetParkArea's succeed flag changes,
 * with context-menu actions to capture or apply each scale.
 */
using UnityEngine;
using DG.Tweening;

public class TransferMatrix : MonoBehaviour {
    public Transform tempMatrix;
    public Vector3 targetScale;
    public Vector3 normalScale;
    public ParkArea targetParkArea;
    public bool oldState = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// oldState starts true, so a false flag on the first frame applies the normal scale, while
		// a true flag applies nothing until it changes.
		if (oldState!= targetParkArea.succeed)
        {
            oldState = targetParkArea.succeed;
            if(oldState)
            {
                tempMatrix.localScale = targetScale;
            }else{
                tempMatrix.localScale = normalScale;
            }
        }
	}

    [ContextMenu("GetNormalScale")]
    public void GetNormalScale()
    {
        // Captures the current scale as the one used while succeed is false.
        normalScale = tempMatrix.localScale;
    }
    [ContextMenu("GetTargetScale")]
    public void GetTargetScale()
    {
        targetScale = tempMatrix.localScale;
    }
    [ContextMenu("SetNormalScale")]
    public void SetNormalScale()
    {
        tempMatrix.localScale = normalScale;
    }
    [ContextMenu("SetTargetScale")]
    public void SetTargetScale()
    {
        tempMatrix.localScale = targetScale;
    }

}
