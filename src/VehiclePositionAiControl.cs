using System;
using UnityEngine;

/// <summary>
/// Drives the vehicle it sits on to a target point by itself, e.g. the level 1 reverse into the
/// start bay. While it drives, the player's control of the car is off; it is not given back here,
/// the arrival callback decides that.
/// </summary>
public class VehiclePositionAiControl : MonoBehaviour
{
    /// <summary>
    /// How the vehicle moves to a point and when the point counts as reached.
    /// </summary>
    [Serializable]
    public class PointCondition
    {
        // Moving speed in metres per second.
        public float moveSpeed = 3f;
        // Distance that counts as arrived.
        public float arriveDistance = 0.1f;
    }

    public PointCondition pointCondition = new PointCondition();

    private Transform targetPoint;
    private PointCondition currentCondition;
    private Action arrivedCallBack;

    /// <summary>
    /// Moves the vehicle to target's position and turns it to target's rotation, both finishing
    /// together, then calls onArrived once.
    /// </summary>
    public void BeginMoveTargetPosition(Transform target, PointCondition condition, Action onArrived)
    {
        targetPoint = target;
        currentCondition = condition;
        arrivedCallBack = onArrived;

        RCCCarControllerV2 car = GetComponent<RCCCarControllerV2>();
        if (car != null)
        {
            car.canControl = false;
        }
    }

    void Update()
    {
        if (targetPoint == null)
        {
            return;
        }

        float distance = Vector3.Distance(transform.position, targetPoint.position);
        float step = currentCondition.moveSpeed * Time.deltaTime;
        if (distance - step <= currentCondition.arriveDistance)
        {
            transform.position = targetPoint.position;
            transform.rotation = targetPoint.rotation;
            EndMove();
            return;
        }

        // The same share of the remaining way and of the remaining turn, so both end together.
        float t = step / distance;
        transform.position = Vector3.Lerp(transform.position, targetPoint.position, t);
        transform.rotation = Quaternion.Lerp(transform.rotation, targetPoint.rotation, t);
    }

    private void EndMove()
    {
        targetPoint = null;
        Action callBack = arrivedCallBack;
        arrivedCallBack = null;
        if (callBack != null)
        {
            callBack();
        }
    }
}
