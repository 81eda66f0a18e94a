/*
 * Scales a part along one local axis in one of two modes. With targetConnect set, each tick in the
 * chosen update loop sets the scale from the local distance to that target, BeginAction only
 * updates speed and callback, and EndAction does nothing. Without a target, the scale steps by
 * actionDirection toward the limits. In that mode BeginAction starts the sub joints and completion
 * is gathered through FinishItem.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ScaleLocalItem : JointItem
{
    public Transform itemRoot;
    public Transform targetConnect;
    public Vector3 targetPointLocalPosition;
    public float unitLength;

    public float actionSpeed;


    public List<JointItemConfigure> subJointItem;
    public JointItem[] connectedItems;
    public List<GameObject> subJointItemFinishGameObject = new List<GameObject>();



    // Update is called once per frame
    void Update()
    {
        if (updateType == UpdateType.Normal)
        {
            if (targetConnect != null)
            {
                FreshItem();
            }
            else
            {
                // In stepping mode, StepAction ignores a zero direction, so an idle item keeps its
                // scale.
                StepAction(actionDirection);
            }
        }
    }

    private void FixedUpdate()
    {

        if (updateType == UpdateType.Fixed)
        {
            if (targetConnect != null)
            {
                FreshItem();
            }
            else
            {
                StepActionFixed(actionDirection);
            }

        }

    }


    public void StepActionFixed(int action)
    {
        if (action != 0)
        {
            // The end test uses the unclamped value, so an overshoot still ends the action: limits
            // (1, 3), value 2.95, speed 2 and a 0.05 s step give 3.05, which is stored as 3 and
            // ends the action.
            float targetCurrentValue = GetCurrentValue()+ actionSpeed * action * Time.fixedDeltaTime;

            SetCurrentValue(targetCurrentValue);

            if (CheckEndActionFlag(targetCurrentValue))
            {
                EndAction();
            }
        }
    }

    public void StepAction(int action)
    {
        if (action != 0)
        {

            float targetCurrentValue = GetCurrentValue() + actionSpeed * action * Time.deltaTime;

            SetCurrentValue(targetCurrentValue);

            if (CheckEndActionFlag(targetCurrentValue))
            {
                EndAction();
            }
        }

    }

    public override void Init()
    {
        // Copying the scale keeps the undriven axes at their scene values, because SetCurrentValue
        // writes the whole vector.
        actionCurrentValue= itemRoot.localScale;
        if (targetConnect != null)
        {
            FreshItem();
        }
    }
    public override void BeginAction(int targetDirect, Action<GameObject> callBack=null)
    {
        Debug.Log(name + " BeginAction " + Time.time);
        if (actionTargetTime != 0)
        {
            actionSpeed = (actionLimit.y - actionLimit.x) / actionTargetTime;
        }

        endActionCallBack = callBack;
        // In connect mode the direction and the sub joints are left untouched, because the target
        // drives the scale.
        if (targetConnect == null)
        {
            actionDirection = targetDirect;
            subJointItemFinishGameObject.Clear();

            for (int i = 0; i < subJointItem.Count; i++)
            {
                subJointItem[i].BeginAction(FinishItem, actionDirection);
            }
        }
        
    }


    public override void EndAction()
    {
        if (targetConnect == null)
        {
            actionDirection = 0;
            FinishItem(gameObject);
        }
    }

    public bool CheckEndActionFlag(float value)
    {
        return value <= actionLimit.x || value >= actionLimit.y;
    }

    public void FinishItem(GameObject item)
    {
        subJointItemFinishGameObject.Add(item);
        if (subJointItemFinishGameObject.Count >= subJointItem.Count + 1)
        {
            if (endActionCallBack != null)
            { endActionCallBack(this.gameObject); }
        }
    }
    [ContextMenu("FreshItem")]
    public override void FreshItem()
    {
        if (targetConnect != null)
        {
            // A zero scale on the driven axis would leave the transform with no inverse for
            // InverseTransformPoint, so it is first set to 1, clamped to the limits.
            if(GetCurrentValue()==0)
            {
                SetCurrentValue(1);
            }

            targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
            // The local point is measured in units shrunk by the item's own scale, so multiplying
            // back gives the unscaled offset: with scale 2 on z and a target 4 units ahead, the
            // local value is 2, it goes back to 4, and unitLength 2 gives a value of 2.
            LocalScalePositionToNormalScale(ref targetPointLocalPosition);
            SetCurrentValue(targetPointLocalPosition.magnitude/unitLength);
        }

    }

    public void SetCurrentValue(float value)
    {
        // Every value, whether from a step or from the target distance, is clamped to actionLimit
        // before it is written.
        value = Mathf.Clamp(value, actionLimit.x, actionLimit.y);

        if(xAxis)
        {
            actionCurrentValue.x = value;
        }
        else if(yAxis)
        {
            actionCurrentValue.y = value;
        }
        else
        {
            actionCurrentValue.z = value;
        }

        itemRoot.localScale = actionCurrentValue;

    }
    public float GetCurrentValue()
    {

        if( xAxis)
        {
           return actionCurrentValue.x;
        }
        else if( yAxis)
        {
            return actionCurrentValue.y;
        }
        else 
        {
            return actionCurrentValue.z;
        }
    }

    public void LocalScalePositionToNormalScale(ref Vector3 localPosition )
    {
        localPosition.x *= itemRoot.localScale.x;
        localPosition.y *= itemRoot.localScale.y;
        localPosition.z *= itemRoot.localScale.z;
    }
}
