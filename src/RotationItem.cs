/*
 * Rotates a part about one local axis between two limits, stepping each frame in the chosen update
 * loop while actionDirection is nonzero and refreshing connected items after every step.
 * BeginAction sets the direction and starts the configured sub joints, and reaching either limit
 * calls EndAction. The end callback fires once this item and all sub joints have reported through
 * FinishItem.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class RotationItem : JointItem
{
    public Transform itemRoot;
    public float actionSpeed;


    public List<JointItemConfigure> subJointItem;
    public JointItem[] connectedItems;
    public List<GameObject> subJointItemFinishGameObject = new List<GameObject>();
    
    private void Reset()
    {
        itemRoot = this.transform;
    }

    public RotationItem()
    {
        
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // updateType decides whether Update or FixedUpdate steps the item, and neither does
        // anything once EndAction has set the direction back to zero.
        if (updateType == UpdateType.Normal&&(actionDirection!=0))
        {
            StepAction(actionDirection);
        }
    }
    
    private void FixedUpdate()
    {
        if (updateType == UpdateType.Fixed && (actionDirection != 0))
        {
            StepActionFixed(actionDirection);
        }
    }
    
    public void StepActionFixed(float action)
    {
        
        if (xAxis)
        {
            // Only the first enabled axis among x, y and z is driven; each step is speed times
            // direction times the frame time, clamped to the limits.
            actionCurrentValue.x += actionSpeed * action * Time.fixedDeltaTime;
            actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);

            // The end test fires at or beyond either limit, so a step that pushes outward from a
            // limit is clamped there and ends the action at once.
            if (CheckEndActionFlag(actionCurrentValue.x))
            {
                EndAction();
            }
        }
        else if (yAxis)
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

        // The whole Euler vector is applied, so the undriven axes keep the angles stored in
        // actionCurrentValue.
        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);


        FreshItem();
    }

    public override void FreshItem()
    {

        for (int i = 0; i < connectedItems.Length; i++)
        {
            connectedItems[i].FreshItem();
        }
    }

    public void StepAction(float action)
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
            actionCurrentValue.y += actionSpeed* action * Time.deltaTime;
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

        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);


        FreshItem();
    }

    public override void Init()
    {
    }

    public override void BeginAction(int targetDirect, Action<GameObject> callBack)
    {

        if (actionTargetTime != 0)
        {
            // Speed is set so a full sweep takes actionTargetTime seconds, so limits (-30, 60)
            // over 3 seconds give 30 degrees per second; with a time of zero the previous
            // actionSpeed stays.
            actionSpeed = (actionLimit.y - actionLimit.x) / actionTargetTime;
        }

        endActionCallBack = callBack;
        actionDirection = targetDirect;
        if (xAxis)
        {
            actionCurrentValue.x = Mathf.Clamp(actionCurrentValue.x, actionLimit.x, actionLimit.y);

        }
        else if (yAxis)
        {
            actionCurrentValue.y = Mathf.Clamp(actionCurrentValue.y, actionLimit.x, actionLimit.y);
        }
        else if (zAxis)
        {
            actionCurrentValue.z = Mathf.Clamp(actionCurrentValue.z, actionLimit.x, actionLimit.y);
        }

        itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);

        // Clearing the list before the sub joints start means finish reports from an earlier
        // action no longer count.
        subJointItemFinishGameObject.Clear();

        for (int i = 0; i < subJointItem.Count; i++)
        {
            subJointItem[i].BeginAction(FinishItem, actionDirection);
        }
    }

    public override void EndAction()
    {
        actionDirection = 0;
        FinishItem(this.gameObject);
    }

    public bool CheckEndActionFlag(float value)
    {
        return value <= actionLimit.x || value >= actionLimit.y;
    }

    public void FinishItem(GameObject item)
    {
        subJointItemFinishGameObject.Add(item);
        // Completion needs one report per sub joint plus one from this item's own EndAction, so 2
        // sub joints need 3 reports; reports are not deduplicated, and each report after the
        // threshold calls the callback again.
        if (subJointItemFinishGameObject.Count >= subJointItem.Count + 1)
        {
            if (endActionCallBack != null)
            { endActionCallBack(this.gameObject); }
        }
    }

    public void RebackMiddlePosition()
    {
        float middleValue = (actionLimit.y + actionLimit.x) * 0.5f;

        int action = 0;

        // Values within 1 of the middle get no movement: with limits (0, 90) the middle is 45, a
        // value of 50 steps down, and 45.5 steps with direction 0, which keeps the value but still
        // reapplies the rotation and refreshes connected items.
        if (GetCurrentValue() > (middleValue + 1))
        {

            action = -1;
        }
        else if (GetCurrentValue() < (middleValue - 1))
        {

            action = 1;
        }

        StepAction(action);
    }

    public float GetCurrentValuePercent()
    {
        // Maps the driven value to 0..1 across the limits, so 45 within (0, 90) gives 0.5.
        return Mathf.Clamp01((GetCurrentValue() - actionLimit.x) / (actionLimit.y - actionLimit.x));
    }

    public float GetCurrentValue()
    {
        // With no axis flag set this falls back to z, while the stepping methods then drive no
        // axis at all.
        if (xAxis)
        {
            return actionCurrentValue.x;
        }
        else if (yAxis)
        {
            return actionCurrentValue.y;
        }
        else
        {
            return actionCurrentValue.z;
        }
    }
}
