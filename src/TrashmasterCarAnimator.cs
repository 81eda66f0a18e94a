using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 环卫车运行动画
/// Runs the truck's part of the trash jobs: starts the container's collect and unload action
/// chains, moves the whole truck forward and backward inside them, takes the player's control and
/// the action camera view while they run, and reports the results to the game rule.
/// </summary>
public class TrashmasterCarAnimator : MonoBehaviour
{
    public CarParkGameRule gameRule;

    /// <summary>
    /// 车厢控制 (the container mounted on this truck)
    /// </summary>
    public TrashmasterBehaviourControl trashmaster;

    /// <summary>
    /// 当前停靠的卸货台
    /// </summary>
    public Transform currentStopStageTransform;

    /// <summary>
    /// 夹子框架 and its local position on each car, by car index
    /// </summary>
    public Transform clampFrame;
    public Vector3[] clampFrameLocalPositions;

    void Start()
    {
        // 环卫车准备好了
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

    //收集垃圾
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

    //在卸货台清理垃圾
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

    //车向前
    public void CarForward(Action callBack)
    {
        MoveCar(trashmaster.carMoveOffset, callBack);
    }

    //车向后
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

    // 整车 (the truck root with the car controller)
    private Transform CarTransform
    {
        get
        {
            RCCCarControllerV2 car = GetComponentInParent<RCCCarControllerV2>();
            return car != null ? car.transform : transform;
        }
    }
}
