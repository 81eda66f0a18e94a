using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Runs the truck's part of the trash jobs: starts the container's collect and unload action
/// chains, moves the whole truck forward and backward inside them, takes the player's control and
/// the action camera view while they run, and reports the results to the game rule.
/// </summary>
public class TrashmasterCarAnimator : MonoBehaviour
{
    public CarParkGameRule gameRule;

    /// <summary>
    /// The container mounted on this truck.
    /// </summary>
    public TrashmasterBehaviourControl trashmaster;

    /// <summary>
    /// The unloading stage the truck stands at.
    /// </summary>
    public Transform currentStopStageTransform;

    /// <summary>
    /// The clamp frame and its local position on each car, by car index.
    /// </summary>
    public Transform clampFrame;
    public Vector3[] clampFrameLocalPositions;

    void Start()
    {
        // The truck is ready.
        NotificationCenter.DefaultCenter.PostNotification(this, "CheckFirstLevelAnimation");
    }

    public void Init()
    {
        if (trashmaster == null)
        {
            trashmaster = CarTransform.GetComponentInChildren<TrashmasterBehaviourControl>();
        }
        trashmaster.carTarget = this;
        trashmaster.Init();
        AdjustClampFrameLocalPosition(Main.Sington().GetUserCarIndex());
    }

    /// <summary>
    /// Puts the clamp frame where it belongs on the car with this index.
    /// </summary>
    public void AdjustClampFrameLocalPosition(int carIndex)
    {
        if (clampFrame != null && carIndex >= 0 && carIndex < clampFrameLocalPositions.Length)
        {
            clampFrame.localPosition = clampFrameLocalPositions[carIndex];
        }
    }

    // Collects the trash.
    public void CollectionTrash()
    {
        if (IsBusy())
        {
            return;
        }
        BeginAction(ActionFlags.CollectTrashAction);
        trashmaster.CollectionTrash(EndCollectionTrash);
    }

    private void EndCollectionTrash()
    {
        EndAction();
        NotificationCenter.DefaultCenter.PostNotification(this, "CheckTrashmasterRemainCapacity");
        // After a collection only a level without factory park areas can be won, since CheckWin
        // then counts the weight on board.
        CheckMissionComplete();
    }

    // Clears the trash at the unloading stage.
    public void ClearTrash()
    {
        if (IsBusy())
        {
            return;
        }
        if (currentStopStageTransform != null)
        {
            trashmaster.trashRandom = currentStopStageTransform.GetComponentInChildren<TrashRandom>();
        }
        trashmaster.inTrashFactoryArea = true;
        BeginAction(ActionFlags.ClearTrashAction);
        trashmaster.ClearTrash(EndClearTrash);
    }

    private void EndClearTrash()
    {
        trashmaster.inTrashFactoryArea = false;
        EndAction();
        CheckMissionComplete();
    }

    // The truck moves forward.
    public void CarForward(Action callBack)
    {
        MoveCar(trashmaster.carMoveOffset, callBack);
    }

    // The truck moves backward.
    public void CarBackward(Action callBack)
    {
        MoveCar(-trashmaster.carMoveOffset, callBack);
    }

    /// <summary>
    /// The trashcan now hangs on the clamp: its body no longer falls until it is let go.
    /// </summary>
    public void EndConnectTrashcan()
    {
        if (trashmaster.nowTrashcan != null && trashmaster.nowTrashcan.TrashcanRigidbody.trashrigi != null)
        {
            trashmaster.nowTrashcan.TrashcanRigidbody.trashrigi.isKinematic = true;
        }
    }

    private void MoveCar(float offset, Action callBack)
    {
        Transform car = CarTransform;
        car.DOMove(car.position + car.forward * offset, trashmaster.carMoveDuration).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    private bool IsBusy()
    {
        return trashmaster.inActionState || trashmaster.inCollectingTrashState || trashmaster.inClearTrashState;
    }

    private void BeginAction(ActionFlags actionFlag)
    {
        gameRule.userCar.canControl = false;
        gameRule.ToggleActionCameraView(actionFlag);
    }

    private void EndAction()
    {
        gameRule.userCar.canControl = true;
        gameRule.ToggleActionCameraView(ActionFlags.None);
    }

    private void CheckMissionComplete()
    {
        if (trashmaster.currentMissionInfo.CheckWin())
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }

    // The truck root with the car controller.
    private Transform CarTransform
    {
        get
        {
            RCCCarControllerV2 car = GetComponentInParent<RCCCarControllerV2>();
            return car != null ? car.transform : transform;
        }
    }
}
