/*
 * Moves this object onto its parent's position and shifts each child by the opposite amount, so
 * the children keep their world positions.
 */
using UnityEngine;
public class AnchorPositionToParent : MonoBehaviour {

    [ContextMenu("AnchorLocalPositionToZero")]
    public void AnchorLocalPositionToZero ()
    {
        if(transform.parent == null)
        {
            return ;
        }
        Vector3 offSetToZeroPoint = Vector3.zero; 
        //set localposition to zero 
        offSetToZeroPoint = transform.parent.position-transform.position;
        // Children move first by minus the offset, and this transform then moves by plus the
        // offset, so the children's net world movement is zero.
        for(int y = 0 ; y  <transform.childCount ; y++)
        {
            transform.GetChild(y).position -= offSetToZeroPoint;
        }
        transform.position = transform.parent.position;
        transform.localPosition = Vector3.zero;
    }

}
