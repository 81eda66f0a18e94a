/*
 * Multiplies the object's local position by anchorValue one axis at a time. It then moves each
 * direct child back by the world-space shift this caused, so the children keep their world
 * positions while the parent moves.
 */
using UnityEngine;
/// <summary>
/// 锚定物体坐标,主要用来确认中心点
/// </summary>
public class AnchorLocalPosition : MonoBehaviour {

    public Vector3 anchorValue = Vector3.zero;

    [ContextMenu("SetToAnchorPositionWithoutChangeChildren")]
    public void SetToAnchorPositionWithoutChangeChildren()
    {
        Vector3 posForward = transform.position;
        #region 调节坐标
        Vector3 posValue = transform.localPosition;
        // Example: localPosition (2,4,6) with anchorValue (0.5,1,0) becomes (1,4,0); the default
        // zero anchor sends the object to its parent's origin.
        posValue.x *= anchorValue.x;
        posValue.y *= anchorValue.y;
        posValue.z *= anchorValue.z;
        transform.localPosition = posValue;
        #endregion
        #region 确保孩子节点不变
        // The world shift is measured after the move so that it includes the parent's rotation and
        // scale, and each child is moved back by exactly that amount.
        Vector3 posResult = transform.position - posForward;
        for(int i = 0; i < transform.childCount; i++)
        {
            Transform childTransform = transform.GetChild(i);
            childTransform.position -= posResult;
        }
        #endregion
    }
}
