/*
 * Represents a trash can's body: at Start it keeps one random delivery item and destroys the
 * others, and 0.05 seconds later sets the lid hinge's temporary parent to its target angle.
 * Setting HasClear to true hides the linked tracker, shrinks the arrow anchor to nothing and posts
 * a weight-change notice that the creator adds to its cleared total. Connect and disconnect
 * reparent the can and run the supplied callback straight away.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class TrashcanControl : MonoBehaviour
{
    /// <summary>
    /// 垃圾桶箭头位置
    /// </summary>
    public Transform arrowPosition;
    public Transform canBody;
    public Transform canCap;
    public Transform canCapHingeJointTempParent;
    public Vector3 canCapHingeJointTempParentTargetRotaiton;
    /// <summary>
    /// 交付时物质
    /// </summary>
    public List<GameObject> trashes;
    public GameObject currentTrash;
    /// <summary>
    /// 垃圾桶重量
    /// </summary>
    public float trashWeight = 10;
    /// <summary>
    /// 垃圾桶触发垃圾车的节点
    /// </summary>
    public Transform trashcanTriggerTransform;
    [SerializeField]
    bool _hasClearFlag = false;
    public TrashcanConnectInfo trashcanConnectInfo;
    /// <summary>
    /// Only a true assignment has side effects; false just stores the flag, and each true
    /// assignment posts the notice again.
    /// </summary>
    public bool HasClear
    {
        set
        {
            _hasClearFlag = value;
            if (_hasClearFlag == true)
            {
                trashcanConnectInfo.Hide();
                NotificationCenter.DefaultCenter.PostNotification(this, "TrashcanCurrentTotalWeightChange");
                arrowPosition.localScale = Vector3.zero;
            }
        }
        get
        {
            return _hasClearFlag;
        }
    }
    /// <summary>
    /// 随机垃圾桶交付品
    /// </summary>
    public void RandomTrash()
    {
        if (trashes.Count <= 0) return;

        int temRandomNumber = UnityEngine.Random.Range(0, trashes.Count);
        // Unlike the barrier version, the chosen item stays in the list while the rest are
        // destroyed, so later walks meet destroyed entries, which compare equal to null and are
        // skipped by SetTrashParent's check.
        for (int i = trashes.Count - 1; i >= 0; i--)
        {
            if (i == temRandomNumber)
            {
                currentTrash = trashes[i];
                trashes[i].SetActive(true);
            }
            else
            {
                Destroy(trashes[i]);
            }
        }
    }

    private void Start()
    {
        Invoke("AdjustCanCapHingeJoint", 0.05f);
        RandomTrash();
    }
    public void AdjustCanCapHingeJoint()
    {
        canCapHingeJointTempParent.localRotation = Quaternion.Euler(canCapHingeJointTempParentTargetRotaiton);
    }
    public void SetTrashParent(Transform targetparent)
    {
        for (int i = trashes.Count - 1; i >= 0; i--)
        {
            if (trashes[i] != null)
            {
                trashes[i].transform.parent = targetparent;
            }
        }
    }
    public void ConnectTrashcan(Transform targetParent, Action callBack)
    {
        transform.parent = targetParent;
        // Keeps the can's local height but centres it on the new parent and aligns it with the
        // parent's rotation.
        transform.localPosition = new Vector3(0, transform.localPosition.y, 0);
        transform.localRotation = Quaternion.identity;
        // The callback is stored and run at once through FinishConnectTrashcan, which can be
        // called again later to rerun the same callback.
        connectTrashcanCallBack = callBack;
        FinishConnectTrashcan();
    }
    System.Action connectTrashcanCallBack;
    public void FinishConnectTrashcan()
    {
        if (connectTrashcanCallBack != null)
        {
            connectTrashcanCallBack();
        }
    }
    public void DisconnectTrashcan(System.Action callBack)
    {
        transform.parent = null;
        disconnectTrashcanCallBack = callBack;
        FinishDisconnectTrashcan();
    }
    System.Action disconnectTrashcanCallBack;
    public void FinishDisconnectTrashcan()
    {
        if (disconnectTrashcanCallBack != null)
        {
            disconnectTrashcanCallBack();
        }
    }
}
