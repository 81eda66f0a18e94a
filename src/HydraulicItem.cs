/*
 * Drives a joint in one of two modes, chosen by whether itemSupportRotationTarget is set. Without
 * it, the item is a linear actuator: BeginAction sets speed and direction and starts the
 * configured sub joints, then Update or FixedUpdate (per updateType) moves itemSupportRoot's local
 * position along a single axis until a limit is hit, and EndAction reports completion. With it,
 * the item follows that target: whenever the target's value changes, root and target are both
 * turned to point along the line between them, and connected items are refreshed. Completions from
 * the item and its sub joints are counted before the caller's callback fires.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HydraulicItem : JointItem {
    public Transform itemSupportRoot;
    public Transform itemSupportTarget;

    public RotationItem itemSupportRotationTarget;
    /// <summary>
    /// The last target value acted on; FreshItem compares against it, so orientation is recomputed
    /// only when the target's value changes.
    /// </summary>
    public float itemSupportRotationTargetCurrentValue;
    public float actionSpeed;
    public bool rotationAdjust;
    public float rotationAdjustValue;
    public List<JointItemConfigure> subJointItem;
    /// <summary>
    /// Objects reported finished since the last BeginAction, this item included; the list is
    /// cleared at each start in actuator mode.
    /// </summary>
    public List<GameObject> subJointItemFinishGameObject = new List<GameObject>();
    public JointItem[] connectedItems;

    private void Reset()
    {
        itemSupportRoot = transform;
        if(transform.parent !=null)
        {
            // Pairs parts by name: an object called ArmRoot looks for a sibling named ArmTarget
            // under the same parent, and the field stays null if no such sibling exists.
            itemSupportTarget = transform.parent.Find(name.Replace("Root","Target"));
        }

    }



    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Only one of Update and FixedUpdate does work, chosen by updateType, so each step uses
        // the matching delta time.
        if (updateType == UpdateType.Normal)
        {
            if (itemSupportRotationTarget != null)
            {
                FreshItem();
            }
            else
            {
                StepAction(actionDirection);
            }
        }
	}

    void FixedUpdate()
    {
        if (updateType == UpdateType.Fixed)
        {
            if (itemSupportRotationTarget != null)
            {
                FreshItem();
            }
            else
            {
                StepActionFixed(actionDirection);
            }
        }
    }

    public override void FreshItem()
    {

        if (itemSupportRotationTarget == null)
        {
            return;
        }
        // An exact float comparison serves as the change check, so any difference, however small,
        // triggers a recompute.
        if (itemSupportRotationTargetCurrentValue != itemSupportRotationTarget.GetCurrentValue())
        {
            if (xAxis)
            {
                // The selected local axis of the target points along the root-to-target line,
                // reversed when actionDirection is negative, and the root copies that axis so both
                // parts stay aligned; the x axis wins if several flags are set.
                itemSupportTarget.right = (itemSupportTarget.position - itemSupportRoot.position) * actionDirection;
                itemSupportRoot.right = itemSupportTarget.right;
                if (rotationAdjust)
                {
                    // Both parts then turn by rotationAdjustValue degrees about that same local
                    // axis, which changes their roll without changing where the axis points.
                    itemSupportTarget.Rotate(Vector3.right * rotationAdjustValue, Space.Self);
                    itemSupportRoot.Rotate(Vector3.right * rotationAdjustValue, Space.Self);
                }
            }
            else if (yAxis)
            {
                itemSupportTarget.up = (itemSupportTarget.position - itemSupportRoot.position) * actionDirection;
                itemSupportRoot.up = itemSupportTarget.up;
                if (rotationAdjust)
                {
                    itemSupportTarget.Rotate(Vector3.up * rotationAdjustValue, Space.Self);
                    itemSupportRoot.Rotate(Vector3.up * rotationAdjustValue, Space.Self);
                }
            }
            else if (zAxis)
            {
                itemSupportTarget.forward = (itemSupportTarget.position - itemSupportRoot.position) * actionDirection;
                itemSupportRoot.forward = itemSupportTarget.forward;
                if (rotationAdjust)
                {
                    itemSupportTarget.Rotate(Vector3.forward * rotationAdjustValue, Space.Self);
                    itemSupportRoot.Rotate(Vector3.forward * rotationAdjustValue, Space.Self);
                }
            }
            itemSupportRotationTargetCurrentValue = itemSupportRotationTarget.GetCurrentValue();

            // Each connected item refreshes after this one has settled, so a chain of dependent
            // joints updates in order within the same frame.
            for (int x = 0; x < connectedItems.Length; x++)
            {
                connectedItems[x].FreshItem();
            }
        }

    }

    public void StepActionFixed(int action)
    {
        // A zero direction means idle, so nothing moves.
        if (action == 0)
        {

        }
        else
        {
            if (xAxis)
            {
                // Example: limits (0,2) with actionTargetTime 4 give speed 0.5; at direction 1 and
                // a 0.02 fixed step, each call adds 0.01 and reaches 2 after 200 steps, where the
                // clamp holds the value and EndAction fires.
                actionCurrentValue.x += actionSpeed * action *Time.fixedDeltaTime;
                actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
                // The end check also fires at the lower limit, so moving in the negative direction
                // stops once the value clamps to actionLimit.x.
                if (CheckEndActionFlag(actionCurrentValue.x))
                {
                    EndAction();
                }
            }else if (yAxis)
            {
                actionCurrentValue.y += actionSpeed * action * Time.fixedDeltaTime;
                actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.y))
                {
                    EndAction();
                }
            }
            else if (zAxis)
            {
                actionCurrentValue.z += actionSpeed * action * Time.fixedDeltaTime;
                actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.z))
                {
                    EndAction();
                }
            }
            // The whole vector is written back, so the other two axes keep the values captured by
            // Init.
            itemSupportRoot.localPosition = actionCurrentValue;
        }
    }

    public void StepAction(int action)
    {
        if (action == 0)
        {
           
        }
        else
        {
            if (xAxis)
            {
                actionCurrentValue.x += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.x))
                {
                    EndAction();
                }
            }
            else if (yAxis)
            {
                actionCurrentValue.y += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.y))
                {
                    EndAction();
                }
            }
            else if (zAxis)
            {
                actionCurrentValue.z += actionSpeed * action * Time.deltaTime;
                actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
                if (CheckEndActionFlag(actionCurrentValue.z))
                {
                    EndAction();
                }
            }
            itemSupportRoot.localPosition = actionCurrentValue;
        }
    }




    public override void Init()
    {
        // Seeds the stepping value from the root's current local position, so the first step
        // continues from where the root already sits.
        actionCurrentValue = itemSupportRoot.localPosition;
        // In follower mode this aligns the parts at once, but only if the target's value differs
        // from the cached one.
        if (itemSupportRotationTarget != null)
        {
            FreshItem();
        }
    }

    
    public override  void BeginAction(int targetDirect,System.Action<GameObject> callBack = null)
    {
        Debug.Log(name+" BeginAction "+Time.time);
        // A zero target time leaves actionSpeed at its current value; otherwise the speed covers
        // the full limit span in that time, so a span of 2 over 4 seconds gives 0.5.
        if (actionTargetTime != 0)
        {
          actionSpeed = (actionLimit.y - actionLimit.x)/ actionTargetTime;
        }
        endActionCallBack = callBack;
        // In follower mode only the speed and callback are stored, and direction and sub joints
        // are left alone.
        if (itemSupportRotationTarget == null)
        {
            actionDirection = targetDirect;
            subJointItemFinishGameObject.Clear();
            for (int x = 0; x < subJointItem.Count; x++)
            {
                // Every sub joint receives this item's direction and reports back through
                // FinishItem.
                subJointItem[x].BeginAction(FinishItem, actionDirection);
            }
        }
    }

    
    public override void EndAction()
    {
        if (itemSupportRotationTarget == null)
        {
            // Zeroing the direction stops further stepping before this item counts itself as
            // finished.
            actionDirection = 0;
            FinishItem(gameObject);
        }
    }

    public bool CheckEndActionFlag(float value)
    {
        return (value <= actionLimit.x || value >= actionLimit.y);
    }


    public void FinishItem(GameObject item)
    {
        subJointItemFinishGameObject.Add(item);
        // The target is one report per sub joint plus this item's own; with two sub joints the
        // callback runs on the third report and on any later one.
        if (subJointItemFinishGameObject.Count >= subJointItem.Count+1)
        {
            if (endActionCallBack != null)
            {
                endActionCallBack(gameObject);
            }
        }

    }
}


[System.Serializable]
public class JointItemConfigure
{
    public JointItem item;
    public Vector2 targetLimit;
    public int targetDirection =1 ;
    public float targetTime = 1;  

    public void BeginAction(System.Action<GameObject> callBack = null, int parentDirection =0 )
    {
        // Overwrites the joint's limits and target time before starting it, so the joint works
        // with this configuration's values from then on.
        item.actionLimit = targetLimit;
        item.actionTargetTime = targetTime;
        // A parent direction of zero is treated as 1, so the configured direction passes through
        // unchanged.
        if (parentDirection == 0)
        {
            parentDirection = 1;
        }
        // Directions multiply: a targetDirection of -1 under a parent moving at -1 gives 1, so the
        // sub joint reverses along with its parent.
        item.BeginAction(targetDirection * parentDirection, callBack);
    }
}
