/*
 * Plays a trash truck's clamp, side-arm and container animations as chained missions that collect
 * trash from a nearby can and empty it. CollectionTrash and ClearTrash fill missionActionList with
 * steps that each take a completion callback. NextMission removes the front step and runs it with
 * NextMission as its callback, so each step starts the next one when it ends. Each clamp, arm or
 * container action plays its JointItemConfigure list one item at a time, tracking finished items
 * in the shared currentActionList, and inActionState blocks a second action from starting
 * meanwhile. A can moves through currentProximateTrashcan, currentTargetTrashcan and
 * currentConnectedTrashcan as it is found, aligned, linked and released.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;


/// <summary>
/// The pose flags below act as guards and choose steps: an open action is skipped while its own
/// "opening" flag is set, and CloseCapClampAction is skipped while inClosingCapClampState is set.
/// </summary>
public class TrashmasterBehaviourControl : MonoBehaviour
{
    /// <summary>
    /// Receives CarForward, CarBackward and EndConnectTrashcan calls from the mission steps; its
    /// CarForward and CarBackward get the mission callback so they can advance the chain.
    /// </summary>
    public TrashmasterCarAnimator carTarget;
    //移动快慢
    public float carMoveDuration = 1f;
    /// <summary>
    /// 获取当前车的偏移量
    /// </summary>
    public float carMoveOffset
    {
        // Indexes carsMoveOffsetValue by the user's car index, so the array needs an entry for
        // every car index Main can return, or this read throws.
        get { return carsMoveOffsetValue[Main.Sington().GetUserCarIndex()]; }
    }
    public float[] carsMoveOffsetValue;
    

    //当前回收车是否已到达垃圾厂区域标志  
    public bool inTrashFactoryArea;
    //有动作标志
    public bool inActionState;
    //是否在收集垃圾中标志
    public bool inCollectingTrashState;
    /// <summary>
    /// Caller's callback from CollectionTrash; EndCollectionTrash invokes it once the whole
    /// collection chain has run.
    /// </summary>
    System.Action collectingTrashStateCallBack;
    //是否在清理垃圾中标志
    public bool inClearTrashState;
    /// <summary>
    /// Caller's callback from ClearTrash; EndClearTrash invokes it as the last step of the clear
    /// chain.
    /// </summary>
    System.Action clearTrashStateCallBack;
    //是否在推送垃圾进容器中标志
    public bool inPushTrashInToContainter;
    System.Action inPushTrashInToContainterCallBack;
    //任务动作列表
    List<System.Action<System.Action>> missionActionList = new List<System.Action<System.Action>>();


    //***************************规则按钮动作相关*********************
    #region   
    //打开夹子操作标记折叠开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_OpenCapClamp;
    //是否正在开启夹子动作标志（自动将动作归位与选中时使用）
    public bool inOpeningCapClampState;
    //打开夹子动作回调
    System.Action openCapClampCallBack;
    //打开夹子操作标记折叠结束
    [HideInInspector]
    public bool FoldFlag_EndFlag_OpenCapClamp;

    //关闭夹子操作标记折叠开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_CloseCapClamp;
    //是否正在关闭夹子动作标志（自动将动作归位与选中时使用）
    public bool inClosingCapClampState;
    //关闭夹子动作回调
    System.Action closeCapClampCallBack;
    //关闭夹子操作标记折叠结束
    [HideInInspector]
    public bool FoldFlag_EndFlag_CloseCapClamp;

    //快速按压夹子操作标记折叠开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_RepeatedlyHitCapClamp;
    //是否正在快速按压夹子动作标志
    public bool inRepeatedlyHitCapClampState;
    //快速按压夹子动作回调
    System.Action repeatedlyHitCapClampCallBack;
    //快速按压夹子操作标记折叠结束
    [HideInInspector]
    public bool FoldFlag_EndFlag_RepeatedlyHitCapClamp;

    //打开两侧机械臂操作标记折叠开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_OpenArcShaped;
    //是否在开启两侧机械臂动作中
    public bool inOpeningArcShapedState;
    //打开两侧机械臂动作回调
    System.Action openArcShapedCallBack;
    //打开两侧机械臂操作标记折叠结束
    [HideInInspector]
    public bool FoldFlag_EndFlag_OpenArcShaped;

    //关闭两侧机械臂操作标记折叠开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_CloseArcShaped;
    //是否在关闭两侧机械臂动作中
    public bool inClosingArcShapedState;
    //关闭两侧机械臂动作回调
    System.Action closeArcShapedCallBack;
    //关闭两侧机械臂操作标记折叠结束
    [HideInInspector]
    public bool FoldFlag_EndFlag_CloseArcShaped;

    //打开容器操作标记折叠开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_OpenContainer;
    //是否正在打开容器动作中
    public bool inOpeningContainerState;
    //打开容器动作回调
    System.Action openContainerCallBack;
    //打开容器操作标记折叠结束
    [HideInInspector]
    public bool FoldFlag_EndFlag_OpenContainer;

    //关闭容器操作标记折叠开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_CloseContainer;
    //是否正在关闭容器动作中
    public bool inClosingContainerState;
    //关闭容器动作回调
    System.Action closeContainerCallBack;
    //关闭容器操作标记折叠结束
    [HideInInspector]
    public bool FoldFlag_EndFlag_CloseContainer;

    //操作带垃圾桶相关折叠标志开始
    [HideInInspector]
    public bool FoldFlag_BeginFlag_Trashcan;
    //垃圾桶变换原点运动时间
    public float adjustTrashCanDuration;
    //关联垃圾桶链接距离
    public float maxTrashcanConnectOffset;
    //当前垃圾桶最小距离
    public float currentTranshcanMinDistance;
    //当前垃圾桶的最小距离的向量
    public Vector3 currentTranshcanMinDistanceVector;
    //当前垃圾桶的任务关联
    [HideInInspector]
    public MissionInfo currentMissionInfo;
    //当前垃圾桶的垃圾种类随机关联
    [HideInInspector]
    public TrashRandom trashRandom;
    //当前靠近的垃圾桶目标
    public TrashcanControl currentProximateTrashcan;
    //当前关联的垃圾桶
    public TrashcanControl currentTargetTrashcan;
    //当前链接的垃圾桶
    public TrashcanControl currentConnectedTrashcan;
    //目标垃圾桶的垃圾堆
    public GameObject trashParent;
    //垃圾桶检测关联地方
    public Transform connectTrashcanTriggerTransform;
    //连接到的垃圾桶容器
    public Transform connectedTrashcanParentTransform;
    //最大车上的垃圾量
    public int maxTrancanCount;
    /// <summary>
    /// currentMissionInfo and trashRandom above are hidden in the inspector, and
    /// OpenContainerAction reads currentMissionInfo without a null check, so it must be assigned
    /// before the container opens.
    /// </summary>
    [HideInInspector]
    public bool FoldFlag_EndFlag_Trashcan;
    #endregion

    
    //测试动画控制
    public bool testAnimatorFlag;
    //============================================================================
    private Transform _transform;
    /// <summary>
    /// Caches the component's transform on first access and returns the cached reference after
    /// that.
    /// </summary>
    public Transform MyTransform
    {
        get
        {
            if (_transform == null)
            {
                _transform = transform;
            }
            return _transform;
        }
    }

    /// <summary>
    /// Holds a can whose rigidbody EndDisConnectTrashcan re-enables; it is read through
    /// CarParkGameRule.single.trashmaster, not through this instance directly.
    /// </summary>
    public TrashcanConnectInfo nowTrashcan;



    /// <summary>
    /// Posts "RecivedTrashmaster" with this component as the sender, so listeners can get a
    /// reference to it once the object starts.
    /// </summary>
    void Start()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "RecivedTrashmaster");
    }


    /// <summary>
    /// Resets the side-arm and container joints through item.Init and puts the flags into the rest
    /// pose. The clamp lists are not re-initialised here.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < openArcShaped.Count; i++)
        {
            openArcShaped[i].item.Init();
        }
        for (int i = 0; i < closeArcShaped.Count; i++)
        {
            closeArcShaped[i].item.Init();
        }
        for (int i = 0; i < openContainer.Count; i++)
        {
            openContainer[i].item.Init();
        }
        for (int i = 0; i < closeContainer.Count; i++)
        {
            closeContainer[i].item.Init();
        }
        
        // The closing flags are set to true so the parts count as closed. CloseCapClampAction then
        // does nothing until the clamp has been opened or hit.
        inActionState = false;
        inOpeningCapClampState = false;
        inRepeatedlyHitCapClampState = false;
        inOpeningArcShapedState = false;
        inOpeningContainerState = false;
        inClosingCapClampState = true;
        inClosingArcShapedState = true;
        inClosingContainerState = true;
    }

    void Update()
    {

    }

    /// <summary>
    /// Picks the can to link, but only while nothing is connected; an existing link keeps
    /// currentTargetTrashcan unchanged.
    /// </summary>
    public void SearchTargetTrash()
    {
        if (currentConnectedTrashcan == null)
        {
            if (currentProximateTrashcan != null)
            {
                currentTranshcanMinDistanceVector = currentProximateTrashcan.transform.position - connectedTrashcanParentTransform.position;
                // Height is dropped, so only horizontal distance counts. For example, a difference
                // of (1, 2, 1) becomes (1, 0, 1) with magnitude ≈1.414, which is within a
                // maxTrashcanConnectOffset of 1.5.
                currentTranshcanMinDistanceVector.y = 0;
                currentTranshcanMinDistance = currentTranshcanMinDistanceVector.magnitude;
            }
            else
            {
                // With no nearby can, the distance is set past the limit so the check below always
                // clears the target.
                currentTranshcanMinDistance = maxTrashcanConnectOffset + 10;
            }
            if (currentTranshcanMinDistance <= maxTrashcanConnectOffset)
            {
                currentTargetTrashcan = currentProximateTrashcan;
            }
            else
            {
                currentTargetTrashcan = null;
            }
        }
    }



    /// <summary>
    /// Runs the mission queue by removing the first step before invoking it with NextMission as its
    /// callback. The step or its End method must call NextMission to continue; a step that never
    /// does ends the chain, as EndCollectionTrash and EndClearTrash do.
    /// </summary>
    public void NextMission()
    {
        if (missionActionList.Count > 0)
        {
            System.Action<System.Action> action = missionActionList[0];
            // The step is removed before it runs, so a step that calls NextMission at once moves
            // on to the following entry rather than repeating itself.
            missionActionList.RemoveAt(0);
            action(NextMission);
        }
    }
    //任务：车向前
    public void CarForward(System.Action callBack)
    {
        // The mission callback goes to the car animator, which decides when to advance the chain
        // after the forward move.
        carTarget.CarForward(callBack);
    }
    /// <summary>
    /// Advances the mission chain; use it when the forward move was started without passing
    /// NextMission as the callback.
    /// </summary>
    public void FinishCarForward()
    {
        NextMission();
    }

    //任务：脱离垃圾桶 并等待打开夹子并等待脱离垃圾桶的车辆
    public void DisConnectTrashcan(System.Action callBack)
    {
        // The trashcan runs its own release and calls back EndDisConnectTrashcan. With no
        // connected can, the step finishes at once.
        if (currentConnectedTrashcan != null)
        {
            currentConnectedTrashcan.DisconnectTrashcan(EndDisConnectTrashcan);
        }
        else
        {
            EndDisConnectTrashcan();
        }
    }
    /// <summary>
    /// Keeps the released can's trash pile in trashParent so EndCollectionTrash can destroy it. It
    /// then hands nowTrashcan back to physics and clears the link before the next step.
    /// </summary>
    public void EndDisConnectTrashcan()
    {
        if (currentConnectedTrashcan != null)
        {
            trashParent = currentConnectedTrashcan.currentTrash;
            // Goes through the game rule's trashmaster reference: it turns the rigidbody's
            // kinematic mode off, activates the collider object and clears nowTrashcan so the can
            // is not restored twice.
            if(CarParkGameRule.single.trashmaster.nowTrashcan)
            {
                CarParkGameRule.single.trashmaster.nowTrashcan.TrashcanRigidbody.trashrigi.isKinematic = false;
                CarParkGameRule.single.trashmaster.nowTrashcan.TrashcanRigidbody.collider.SetActive(true);
                CarParkGameRule.single.trashmaster.nowTrashcan = null;
            }

            
        }
        // Cleared even when nothing was connected, so SearchTargetTrash can choose a new target on
        // the next collection.
        currentConnectedTrashcan = null;
        NextMission();
    }




    //任务：车向后
    public void CarBackward(System.Action callBack)
    {
        // The mission callback goes to the car animator, which advances the chain when the
        // backward move ends.
        carTarget.CarBackward(callBack);
    }
    //任务：车向后成功后
    public void FinishCarBackward()
    {
        // Advances the mission chain after a backward move that was started without NextMission as
        // its callback.
        NextMission();
    }

    //任务：调整当前关联的垃圾桶原点
    public void AdjustTrashCanTrasform(System.Action callBack)
    {
        // Tweens the target can so its trigger point lands on the truck's link point, then
        // advances. With no target, the step is a no-op that still advances.
        if (currentTargetTrashcan != null)
        {
            // The target position is the can position plus the gap from its trigger to the link
            // point. For example, a can at (0,0,0) with its trigger at (0,0,1) and the link point
            // at (2,0,3) moves to (2,0,2). Only this move tween's completion advances the chain.
            currentTargetTrashcan.transform.DOMove(currentTargetTrashcan.transform.position + (connectedTrashcanParentTransform.position - currentTargetTrashcan.trashcanTriggerTransform.position), adjustTrashCanDuration).OnComplete(EndAdjustTrashCanTrasform);
            // The rotation tween has the same duration as the move but does not advance the chain
            // itself.
            currentTargetTrashcan.transform.DORotate(connectedTrashcanParentTransform.rotation.eulerAngles, adjustTrashCanDuration);
            // Marks the can as handled here, before it is linked.
            currentTargetTrashcan.HasClear = true;
        }
        else
        {
            EndAdjustTrashCanTrasform();
        }
    }
    /// <summary>
    /// Called by the move tween or directly when there is no target; it only advances the chain.
    /// </summary>
    public void EndAdjustTrashCanTrasform()
    {
        NextMission();
    }

    //任务：关联垃圾桶
    public void ConnectTrashcan(System.Action callBack)
    {
        // Detaches the can's trash parent first, then lets the can attach itself under
        // connectedTrashcanParentTransform and call back EndConnectTrashcan.
        if (currentTargetTrashcan != null)
        {
            currentTargetTrashcan.SetTrashParent(null);
            currentTargetTrashcan.ConnectTrashcan(connectedTrashcanParentTransform, EndConnectTrashcan);
        }
        else
        {
            EndConnectTrashcan();
        }
    }
    /// <summary>
    /// Records the target as the connected can, so RepeatedlyHitCapClampAction and
    /// DisConnectTrashcan act on it. Then it tells the car animator and advances.
    /// </summary>
    public void EndConnectTrashcan()
    {
        if (currentTargetTrashcan != null)
        {
            currentConnectedTrashcan = currentTargetTrashcan;
        }
        carTarget.EndConnectTrashcan();
        NextMission();
    }

    //收集垃圾动作
    [ContextMenu("CollectionTrash")]
    public void CollectionTrash()
    {
        
        // The context-menu entry runs collection with no completion callback.
        CollectionTrash(null);
    }

    /// <summary>
    /// Builds and starts the collection chain. It is ignored while any action, collection or clear
    /// is running, so the two chains never overlap.
    /// </summary>
    public void CollectionTrash(System.Action callBack)
    {
        if (inActionState || inCollectingTrashState || inClearTrashState)
        {
            return;
        }
        inCollectingTrashState = true;
        collectingTrashStateCallBack = callBack;
        // Must run before the queue is built, because AdjustTrashCanTrasform and ConnectTrashcan
        // read currentTargetTrashcan when they execute.
        SearchTargetTrash();
        // Drops any steps left over from an earlier chain so they cannot run after this one.
        missionActionList.Clear();

        // Order matters: the can is aligned, linked, shaken with the clamp, its trash swept in by
        // the side arms, and then released.
        missionActionList.Add(AdjustTrashCanTrasform);
        missionActionList.Add(ConnectTrashcan);
        missionActionList.Add(RepeatedlyHitCapClampAction);
        missionActionList.Add(OpenArcShapedAction);
        missionActionList.Add(CloseArcShapedAction);
        missionActionList.Add(DisConnectTrashcan);
        // Level 1 outside free mode also drives forward and closes the clamp before the collection
        // ends.
        if (Main.Sington().GetUserData().nowlevel == 1 && !ModeInfo.GetSington().IsInFreeMode())
        {
            missionActionList.Add(CarForward);
            missionActionList.Add(CloseCapClampAction);
        }

        // Last step; it does not call NextMission, so the chain ends here.
        missionActionList.Add(EndCollectionTrash);
        NextMission();
    }

    /// <summary>
    /// Clears the collecting flag, destroys the trash pile taken from the released can, and then
    /// calls the caller's callback.
    /// </summary>
    public void EndCollectionTrash(System.Action callBack)
    {
        inCollectingTrashState = false;
        //销毁垃圾
        if (trashParent != null)
        {
            // trashParent keeps its reference after the Destroy, but the Unity null check on it is
            // false once the object is destroyed.
            Destroy(trashParent);
        }
        // The callback is kept after it runs and is replaced on the next CollectionTrash call.
        if (collectingTrashStateCallBack != null)
        {
            collectingTrashStateCallBack();
        }
    }


    //清理垃圾动作
    [ContextMenu("ClearTrash")]
    public void ClearTrash()
    {
        ClearTrash(null, false);
    }

    /// <summary>
    /// Builds the clearing chain under the same exclusion as CollectionTrash. The context-menu
    /// version passes false, so it only closes the clamp and does not empty the container.
    /// </summary>
    public void ClearTrash(System.Action callBack, bool openContainerFlag = true)
    {
        if (inActionState || inClearTrashState || inCollectingTrashState)
        {
            return;
        }
        inClearTrashState = true;
        clearTrashStateCallBack = callBack;
        missionActionList.Clear();


        // Closes the clamp first if it was left open or hitting, because the close action's guard
        // depends on these flags.
        if (inOpeningCapClampState || inRepeatedlyHitCapClampState)
        {
            // Without the container phase, the car drives forward before closing. For example, a
            // clamp left open with openContainerFlag false gives the chain CarForward,
            // CloseCapClampAction, EndClearTrash.
            if (openContainerFlag==false)
            {
                missionActionList.Add(CarForward);
            }
            missionActionList.Add(CloseCapClampAction);
        }

        // The emptying phase backs up, opens the container, holds it open for
        // keepInOpeningDuration, closes it and drives forward again.
        if (openContainerFlag)
        {
            missionActionList.Add(CarBackward);
            missionActionList.Add(OpenContainerAction);
            missionActionList.Add(KeepContainerOpen);
            missionActionList.Add(CloseContainerAction);
            missionActionList.Add(CarForward);
        }


        // Last step; it does not call NextMission, so the chain ends here.
        missionActionList.Add(EndClearTrash);

        NextMission();
    }

    /// <summary>
    /// Clears the clearing flag and calls the caller's callback; the callback is kept until the
    /// next ClearTrash call.
    /// </summary>
    public void EndClearTrash(System.Action callBack)
    {
        inClearTrashState = false;
        if (clearTrashStateCallBack != null)
        {
            clearTrashStateCallBack();
        }
    }

    /// <summary>
    /// Seconds the container stays open. OpenContainerAction also uses it as the duration of the
    /// weight transfer.
    /// </summary>
    public float keepInOpeningDuration = 2.5f;
    /// <summary>
    /// Ignores the callback it is given and schedules NextMission directly after the delay.
    /// </summary>
    public void KeepContainerOpen(System.Action callBack)
    {
        DOVirtual.DelayedCall(keepInOpeningDuration, NextMission);
    }

    //开启夹子动作
    [ContextMenu("OpenCapClampAction")]
    public void OpenCapClampAction()
    {
        OpenCapClampAction(null);
    }

    /// <summary>
    /// Plays the open-clamp joints in order. It does nothing while any action runs or the clamp is
    /// already open, and then the callback never fires.
    /// </summary>
    public void OpenCapClampAction(System.Action callBack)
    {
        // Any early return leaves the stored callback uncalled, so a mission chain waiting on this
        // step stops advancing.
        if (inActionState || inOpeningCapClampState )
        {
            return;
        }
        inActionState = true;
        inClosingCapClampState = false;
        inRepeatedlyHitCapClampState = false;
        inOpeningCapClampState = true;
        // currentActionList is shared by every joint action; it counts finished items and is safe
        // to reuse only because inActionState lets one action run at a time.
        currentActionList.Clear();
        openCapClampCallBack = callBack;
        if (openCapClamp.Count > 0)
        {
            openCapClamp[0].BeginAction(OpenCapClampActionFinish);
            // The synchronization list runs in step with the main list by index. It has no
            // completion callback and may be shorter or hold null items, which are skipped.
            if (openCapClampSynchronization.Count > 0 && openCapClampSynchronization[0].item != null)
            {
                openCapClampSynchronization[0].BeginAction();
            }
        }
    }

    /// <summary>
    /// Called as each joint finishes. It appends the item, then either ends the action or starts
    /// the item at the new count. For example, with three items: item 0 finishes and item 1 starts,
    /// item 1 finishes and item 2 starts, item 2 finishes and the count of 3 ends the action.
    /// </summary>
    public void OpenCapClampActionFinish(GameObject item)
    {
        if (openCapClamp.Count < 1)
        {
            Debug.LogError("openCapClamp List Error!");
            return;
        }

        currentActionList.Add(item);
        // Reaching the list length clears inActionState before calling back, so the next mission
        // step can start another action.
        if (currentActionList.Count >= openCapClamp.Count)
        {
            inActionState = false;
            if (openCapClampCallBack != null)
            {
                openCapClampCallBack();
            }
        }
        else
        {
            openCapClamp[currentActionList.Count].BeginAction(OpenCapClampActionFinish);
            // Starts the synchronization item with the same index as the main item just started,
            // if one exists.
            if (openCapClampSynchronization.Count > currentActionList.Count && openCapClampSynchronization[currentActionList.Count].item != null)
            {
                openCapClampSynchronization[currentActionList.Count].BeginAction();
            }
        }
    }

    //快速按压夹子动作
    [ContextMenu("RepeatedlyHitCapClampAction")]
    public void RepeatedlyHitCapClampAction()
    {
        RepeatedlyHitCapClampAction(null);
    }

    /// <summary>
    /// Plays the repeated clamp hits. Only inActionState guards it, so it can run again while
    /// already in the hitting pose.
    /// </summary>
    public void RepeatedlyHitCapClampAction(System.Action callBack)
    {
        if (inActionState )
        {
            return;
        }
        inActionState = true;
        inClosingCapClampState = false;
        inOpeningCapClampState = false;
        inRepeatedlyHitCapClampState = true;
        currentActionList.Clear();
        repeatedlyHitCapClampCallBack = callBack;
        if (repeatedlyHitCapClamp.Count > 0)
        {
            repeatedlyHitCapClamp[0].BeginAction(RepeatedlyHitCapClampActionFinish);
            if (repeatedlyHitCapClampSynchronization.Count > 0 && repeatedlyHitCapClampSynchronization[0].item != null)
            {
                repeatedlyHitCapClampSynchronization[0].BeginAction();
            }
        }


        // With a can connected, hands the hit timing to the mission info together with the can's
        // trash weight.
        if (currentConnectedTrashcan != null)
        {
            float normalTime = 0;
            float doubleTime = 0;
            // normalTime sums the middle items, skipping the first and last; doubleTime is the
            // first item's time. For example, times [0.4, 0.2, 0.2, 0.3] give normalTime 0.4 and
            // doubleTime 0.4. A single item gives normalTime 0 and doubleTime equal to its own
            // time.
            for (int i = 0; i < repeatedlyHitCapClamp.Count; i++)
            {
                if (i != 0 && i != repeatedlyHitCapClamp.Count - 1)
                {
                    normalTime += repeatedlyHitCapClamp[i].targetTime;
                }
                if (i == 0)
                {
                    doubleTime += repeatedlyHitCapClamp[i].targetTime;
                }
            }


            currentMissionInfo.SetTrashCurrentWeightChange(currentConnectedTrashcan.trashWeight, normalTime, doubleTime);
        }
    }

    /// <summary>
    /// Same chaining as OpenCapClampActionFinish, but over the repeatedlyHitCapClamp lists.
    /// </summary>
    public void RepeatedlyHitCapClampActionFinish(GameObject item)
    {
        if (repeatedlyHitCapClamp.Count < 1)
        {
            Debug.LogError("openCapClamp List Error!");
            return;
        }

        currentActionList.Add(item);
        if (currentActionList.Count >= repeatedlyHitCapClamp.Count)
        {
            inActionState = false;
            if (repeatedlyHitCapClampCallBack != null)
            {
                repeatedlyHitCapClampCallBack();
            }
        }
        else
        {
            repeatedlyHitCapClamp[currentActionList.Count].BeginAction(RepeatedlyHitCapClampActionFinish);
            if (repeatedlyHitCapClampSynchronization.Count > currentActionList.Count && repeatedlyHitCapClampSynchronization[currentActionList.Count].item != null)
            {
                repeatedlyHitCapClampSynchronization[currentActionList.Count].BeginAction();
            }
        }
    }

    //关闭夹子动作
    [ContextMenu("CloseCapClampAction")]
    public void CloseCapClampAction()
    {
        CloseCapClampAction(null);
    }

    /// <summary>
    /// Plays the close-clamp joints. It does nothing while an action runs or the clamp already
    /// counts as closed, which is true right after Init.
    /// </summary>
    public void CloseCapClampAction(System.Action callBack)
    {
        if (inActionState || inClosingCapClampState)
        {
            return;
        }
        inActionState = true;
        inOpeningCapClampState = false;
        inRepeatedlyHitCapClampState = false;
        inClosingCapClampState = true;
        currentActionList.Clear();
        closeCapClampCallBack = callBack;
        if (closeCapClamp.Count > 0)
        {
            closeCapClamp[0].BeginAction(CloseCapClampActionFinish);
            if (closeCapClampSynchronization.Count > 0 && closeCapClampSynchronization[0].item != null)
            {
                closeCapClampSynchronization[0].BeginAction();
            }
        }
    }

    /// <summary>
    /// Same chaining as OpenCapClampActionFinish, but over the closeCapClamp lists.
    /// </summary>
    public void CloseCapClampActionFinish(GameObject item)
    {
        if (closeCapClamp.Count < 1)
        {
            Debug.LogError("closeCapClamp List Error!");
            return;
        }
        currentActionList.Add(item);
        if (currentActionList.Count >= closeCapClamp.Count)
        {
            inActionState = false;
            if (closeCapClampCallBack != null)
            {
                closeCapClampCallBack();
            }
        }
        else
        {
            closeCapClamp[currentActionList.Count].BeginAction(CloseCapClampActionFinish);
            if (closeCapClampSynchronization.Count > currentActionList.Count && closeCapClampSynchronization[currentActionList.Count].item != null)
            {
                closeCapClampSynchronization[currentActionList.Count].BeginAction();
            }
        }
    }

    //开启两侧机械臂动作
    [ContextMenu("OpenArcShapedAction")]
    public void OpenArcShapedAction()
    {
        OpenArcShapedAction(null);
    }

    /// <summary>
    /// Plays the side-arm opening joints. It is skipped while any action runs or the arms already
    /// count as open.
    /// </summary>
    public void OpenArcShapedAction(System.Action callBack)
    {
        if (inActionState || inOpeningArcShapedState)
        {
            return;
        }
        inActionState = true;
        inClosingArcShapedState = false;
        inOpeningArcShapedState = true;
        currentActionList.Clear();
        openArcShapedCallBack = callBack;
        if (openArcShaped.Count > 0)
        {
            openArcShaped[0].BeginAction(OpenArcShapedActionFinish);
            if (openArcShapedSynchronization.Count > 0 && openArcShapedSynchronization[0].item != null)
            {
                openArcShapedSynchronization[0].BeginAction();
            }
        }
    }

    /// <summary>
    /// Same chaining as OpenCapClampActionFinish, but over the openArcShaped lists.
    /// </summary>
    public void OpenArcShapedActionFinish(GameObject item)
    {
        if (openArcShaped.Count < 1)
        {
            Debug.LogError("openArcShaped List Error!");
            return;
        }

        currentActionList.Add(item);
        if (currentActionList.Count >= openArcShaped.Count)
        {
            inActionState = false;
            if (openArcShapedCallBack != null)
            {
                openArcShapedCallBack();
            }
        }
        else
        {
            openArcShaped[currentActionList.Count].BeginAction(OpenArcShapedActionFinish);
            if (openArcShapedSynchronization.Count > currentActionList.Count && openArcShapedSynchronization[currentActionList.Count].item != null)
            {
                openArcShapedSynchronization[currentActionList.Count].BeginAction();
            }
        }
    }

    //关闭机械臂动作
    [ContextMenu("CloseArcShapedAction")]
    public void CloseArcShapedAction()
    {
        CloseArcShapedAction(null);
    }

    /// <summary>
    /// Plays the side-arm closing joints. Only inActionState guards it, so it runs even when the
    /// arms already count as closed.
    /// </summary>
    public void CloseArcShapedAction(System.Action callBack)
    {
        if (inActionState )
        {
            return;
        }
        inActionState = true;
        inOpeningArcShapedState = false;
        inClosingArcShapedState = true;

        currentActionList.Clear();
        closeArcShapedCallBack = callBack;
        if (closeArcShaped.Count > 0)
        {
            closeArcShaped[0].BeginAction(CloseArcShapedActionFinish);
            if (closeArcShapedSynchronization.Count > 0 && closeArcShapedSynchronization[0].item != null)
            {
                closeArcShapedSynchronization[0].BeginAction();
            }
        }
    }

    /// <summary>
    /// Same chaining as OpenCapClampActionFinish, but over the closeArcShaped lists.
    /// </summary>
    public void CloseArcShapedActionFinish(GameObject item)
    {

        if (closeArcShaped.Count < 1)
        {
            Debug.LogError("closeArcShaped List Error!");
            return;
        }
        currentActionList.Add(item);
        if (currentActionList.Count >= closeArcShaped.Count)
        {
            inActionState = false;
            if (closeArcShapedCallBack != null)
            {
                closeArcShapedCallBack();
            }
        }
        else
        {
            closeArcShaped[currentActionList.Count].BeginAction(CloseArcShapedActionFinish);
            if (closeArcShapedSynchronization.Count > currentActionList.Count && closeArcShapedSynchronization[currentActionList.Count].item != null)
            {
                closeArcShapedSynchronization[currentActionList.Count].BeginAction();
            }
        }
    }

    //开启容器动作
    [ContextMenu("OpenContainerAction")]
    public void OpenContainerAction()
    {
        OpenContainerAction(null);
    }

    /// <summary>
    /// Opens the container and moves the truck's current trash weight into the mission weight. Only
    /// inActionState guards it.
    /// </summary>
    public void OpenContainerAction(System.Action callBack)
    {
        if (inActionState)
        {
            return;
        }
        Debug.Log("Open men1");
        // Default timing used when there are no opening items; otherwise it is half the first
        // item's targetTime. For example, a targetTime of 1.2 gives 0.6.
        float time = 0.5f;

        if (openContainer.Count >0)
        {
            time = openContainer[0].targetTime / 2;
        }
        // Removes the truck's current trash weight and adds the same amount to the mission weight,
        // both with keepInOpeningDuration and the time above. Both calls run before the animation
        // starts.
        currentMissionInfo.SetTrashCurrentWeightChange(-currentMissionInfo.trashmasterCurrentTrashWeightValue, keepInOpeningDuration, time);
        currentMissionInfo.SetMissionCurrentWeightChange(currentMissionInfo.trashmasterCurrentTrashWeightValue, keepInOpeningDuration, time);
        inActionState = true;
        inClosingContainerState = false;
        inOpeningContainerState = true;
        currentActionList.Clear();
        // Picks a trash type only when the truck holds weight. Random.Range with int bounds
        // excludes the maximum, so the index falls in 0 to trashTypes.Count - 1.
        if (trashRandom != null && currentMissionInfo.trashmasterCurrentTrashWeightValue > 0f)
        {
            trashRandom.SetTrashType(UnityEngine.Random.Range(0, trashRandom.trashTypes.Count));
        }
        openContainerCallBack = callBack;
        if (openContainer.Count > 0)
        {
            openContainer[0].BeginAction(OpenContainerActionFinish);
            if (openContainerSynchronization.Count > 0 && openContainerSynchronization[0].item != null)
            {
                openContainerSynchronization[0].BeginAction();
            }
        }
        else//容器打开动作的数量为0个时 立即执行开启容器动作 以防止动作循环
        {
            FinishOpenContainerAction();
        }
    }

    /// <summary>
    /// Same chaining as OpenCapClampActionFinish, but it ends through FinishOpenContainerAction,
    /// which the empty-list path also uses.
    /// </summary>
    public void OpenContainerActionFinish(GameObject item)
    {
        if (openContainer.Count < 1)
        {
            Debug.LogError("openArcShaped List Error!");
            return;
        }

        currentActionList.Add(item);
        if (currentActionList.Count >= openContainer.Count)
        {
            FinishOpenContainerAction();
        }
        else
        {
            openContainer[currentActionList.Count].BeginAction(OpenContainerActionFinish);
            if (openContainerSynchronization.Count > currentActionList.Count && openContainerSynchronization[currentActionList.Count].item != null)
            {
                openContainerSynchronization[currentActionList.Count].BeginAction();
            }
        }
    }

    /// <summary>
    /// Clears inActionState and invokes the stored callback; it is shared by the empty-list path
    /// and the last finished item.
    /// </summary>
    public void FinishOpenContainerAction()
    {
        inActionState = false;
        if (openContainerCallBack != null)
        {
            openContainerCallBack();
        }
    }

    //打开容器关闭动作
    [ContextMenu("CloseContainerAction")]
    public void CloseContainerAction()
    {
        CloseContainerAction(null);
    }

    /// <summary>
    /// Plays the container closing joints. Only inActionState guards it.
    /// </summary>
    public void CloseContainerAction(System.Action callBack)
    {
        if (inActionState)
        {
            return;
        }
        inActionState = true;
        inOpeningContainerState = false;
        inClosingContainerState = true;

        currentActionList.Clear();
        closeContainerCallBack = callBack;
        if (closeContainer.Count > 0)
        {
            closeContainer[0].BeginAction(CloseContainerActionFinish);
            if (closeContainerSynchronization.Count > 0 && closeContainerSynchronization[0].item != null)
            {
                closeContainerSynchronization[0].BeginAction();
            }
        }
    }

    /// <summary>
    /// Same chaining as OpenCapClampActionFinish, but over the closeContainer lists.
    /// </summary>
    public void CloseContainerActionFinish(GameObject item)
    {

        if (closeContainer.Count < 1)
        {
            Debug.LogError("closeArcShaped List Error!");
            return;
        }
        currentActionList.Add(item);
        if (currentActionList.Count >= closeContainer.Count)
        {
            inActionState = false;
            if (closeContainerCallBack != null)
            {
                closeContainerCallBack();
            }
        }
        else
        {
            closeContainer[currentActionList.Count].BeginAction(CloseContainerActionFinish);
            if (closeContainerSynchronization.Count > currentActionList.Count && closeContainerSynchronization[currentActionList.Count].item != null)
            {
                closeContainerSynchronization[currentActionList.Count].BeginAction();
            }
        }
    }


    //按钮动作  开启夹子动作记录
    [HideInInspector]
    public List<GameObject> currentActionList = new List<GameObject>();

    /// <summary>
    /// Main joints for each action are played strictly one after another, each starting only when
    /// the previous one reports that it has finished.
    /// </summary>
    public List<JointItemConfigure> openCapClamp = new List<JointItemConfigure>();
    /// <summary>
    /// Each synchronization list is paired by index with the main list above it and starts
    /// alongside each main item.
    /// </summary>
    public List<JointItemConfigure> openCapClampSynchronization = new List<JointItemConfigure>();

    //按钮动作 关闭夹子动作记录
    public List<JointItemConfigure> closeCapClamp = new List<JointItemConfigure>();
    public List<JointItemConfigure> closeCapClampSynchronization = new List<JointItemConfigure>();

    //按钮动作 快速按压动作记录
    public List<JointItemConfigure> repeatedlyHitCapClamp = new List<JointItemConfigure>();
    public List<JointItemConfigure> repeatedlyHitCapClampSynchronization = new List<JointItemConfigure>();

    //按钮动作 开启两侧机械臂动作记录
    public List<JointItemConfigure> openArcShaped = new List<JointItemConfigure>();
    public List<JointItemConfigure> openArcShapedSynchronization = new List<JointItemConfigure>();

    //按钮动作 关闭两侧机械臂动作记录
    public List<JointItemConfigure> closeArcShaped = new List<JointItemConfigure>();
    public List<JointItemConfigure> closeArcShapedSynchronization = new List<JointItemConfigure>();

    //按钮动作 开启容器动作记录
    public List<JointItemConfigure> openContainer = new List<JointItemConfigure>();
    public List<JointItemConfigure> openContainerSynchronization = new List<JointItemConfigure>();


    //按钮动作 关闭容器动作记录
    public List<JointItemConfigure> closeContainer = new List<JointItemConfigure>();
    public List<JointItemConfigure> closeContainerSynchronization = new List<JointItemConfigure>();
    public float hideTranshcanInfoDistance = 3f;
    public float proximateTrashcanOffset = 1f;

    public TrashcanControl SearchTargetTrash(Vector3 sourcePosition, out float currentTranshcanMinDistance)
    {
        TrashcanControl currentTargetTrashcan = null;
        currentTranshcanMinDistance = 10;
        return currentTargetTrashcan;
    }
}
