/*
 * Stretches and aims a part along one local axis so it spans the gap to a target, refreshing on a
 * timer in the update loop chosen by updateType. When a rotation item is linked, refreshes take
 * effect only while that item is moving.
 */
using DG.Tweening;
using UnityEngine;

public class LineItem : JointItem
{
    public Transform itemRoot;
    public Transform targetConnect;
    public float unitLenght;
    public float freshLeftTime;
    public RotationItem targetRotationItem;


    private void Reset()
    {
        itemRoot = this.transform;
    }
    void Start()
    {
        // Starting at zero makes the first tick go negative and refresh at once; after that,
        // refreshes repeat every actionTargetTime seconds.
        freshLeftTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(updateType==UpdateType.Normal)
        {
            freshLeftTime -= Time.deltaTime;
            if(freshLeftTime < 0 )
            {
                freshLeftTime = actionTargetTime;
                FreshItem();          
            }
        }
    }

    private void FixedUpdate()
    {
        if (updateType == UpdateType.Fixed)
        {
            freshLeftTime -= Time.fixedDeltaTime;
            if (freshLeftTime < 0)
            {
                freshLeftTime = actionTargetTime;
                FreshItem();
            }
        }
    }
    public override void FreshItem()
    {

        // Without a linked rotation item this always runs; with one, it runs only while that
        // item's actionDirection is nonzero, so the line stays as it is once the rotation ends.
        if (targetRotationItem == null || (targetRotationItem != null && targetRotationItem.actionDirection != 0))
        {
            if (xAxis)
            {
                // Scale is distance over unit length, so a target 6 units away with unitLenght 2
                // gives 3; the sign of actionDirection decides whether the axis points toward or
                // away from the target.
                actionCurrentValue.x = (targetConnect.position - itemRoot.position).magnitude / unitLenght;
                itemRoot.right = (targetConnect.position - itemRoot.position) * actionDirection;
            }
            else if (yAxis)
            {
                actionCurrentValue.y = (targetConnect.position - itemRoot.position).magnitude / unitLenght;
                itemRoot.up = (targetConnect.position - itemRoot.position) * actionDirection;
            }
            else if (zAxis)
            {
                actionCurrentValue.z = (targetConnect.position - itemRoot.position).magnitude / unitLenght;
                itemRoot.forward = (targetConnect.position - itemRoot.position) * actionDirection;
            }

            // The whole scale is written, so the other two axes keep whatever actionCurrentValue
            // holds, which Init copies from the current scale.
            itemRoot.localScale = actionCurrentValue;
        }
        

    }

    public override void Init()
    {
        actionCurrentValue = itemRoot.localScale;
    }

    public override void BeginAction(int direction, System.Action<GameObject> callBack)
    {

    }

    public override void EndAction()
    {

    }

}
