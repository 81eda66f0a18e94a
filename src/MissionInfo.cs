/*
 * Drives the mission gauge and the truck-load gauge. Init reads the level and car data, the two
 * weight-change methods tween the current values toward accumulated end values, and Update pushes
 * those values into the image slots every frame. A truck announces itself through the notification
 * center and receives a back reference to this object. CheckWin compares the collected trash with
 * the level target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameDataEditor;

public class MissionInfo : MonoBehaviour
{
    public Text infoText;
    [SerializeField]
    private int currentMissionCompleteCount;
    [SerializeField]
    private int TotalMissionCount;

    public float missionMaxFillValue;
    public float missionTargetValue;
    public float missionCurrentValue;
    public ImageSlot missionImageSlot;

    public float trashmasterFullCapacityValue;
    public float trashmasterCurrentTrashWeightValue;
    public ImageSlot trashMasterImageSlot;
    // Where the mission and the truck weight end once every requested change has played.
    float missionEndValue, trashmasterEndTrashWeightValue;

    public int currentLevel;
    public GDELevelDataData levelData;
    public GDECarData carData;

    public TrashmasterBehaviourControl carTarget;
    private void Awake()
    {
        // The registered name matches the handler below, which receives the announcing truck as
        // the notification sender.
        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
    }

    public void RecivedTrashmaster(NotificationCenter.Notification note)
    {
        carTarget = (TrashmasterBehaviourControl)note.sender;
        carTarget.currentMissionInfo = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    public bool CheckWin()
    {
        Debug.Log("目标收集垃圾："+ missionTargetValue);
        Debug.Log("当前收集垃圾：" + missionCurrentValue);
        Debug.Log("当前收集垃圾2：" + trashmasterCurrentTrashWeightValue);

        // A win needs collected trash to meet the target, or, when the level has no factory park
        // area, truck load plus collected trash to meet it; for example target 100, collected 60,
        // load 40 and no areas gives true.
        if (missionCurrentValue >= missionTargetValue|| ( CarParkGameRule.single.levelTrashcanCreator.trashFactoryTargetParkArea.Count==0 &&(trashmasterCurrentTrashWeightValue + missionCurrentValue >= missionTargetValue)))
        {
            return true;
        }


        return false;
    }


    public void Init()
    {
        //Init
        currentLevel = CarParkGameRule.single.level;
        levelData = Main.Sington().GetNowLevelData(currentLevel);
        Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowcar, out carData);

        //Init value
        missionEndValue = missionCurrentValue = 0;
        missionTargetValue = levelData.targetTrashWeight;
        // The fill range leaves out the starting load, so a target of 50 with initLeftWeight 10
        // gives 40.
        missionMaxFillValue = levelData.targetTrashWeight - levelData.initLeftWeight;
        InitTotalMissionCount((int)missionTargetValue);
        missionImageSlot.Init(levelData.targetTrashWeight,levelData.targetTrashWeight);

        trashmasterFullCapacityValue = carData.current_master.fullCapacity;
        trashMasterImageSlot.Init(carData.current_master.maxfullCapacity, trashmasterFullCapacityValue);
        // Both the current and the end load start at the level's initial load, so later changes
        // accumulate from there.
        trashmasterEndTrashWeightValue = trashmasterCurrentTrashWeightValue = levelData.initLeftWeight;


        trashMasterImageSlot.FreshInfo(levelData.initLeftWeight);


        // With no factory park areas the mission gauge is hidden, except in free mode.
        if (CarParkGameRule.single.levelTrashcanCreator.trashFactoryTargetParkArea.Count == 0 &&ModeInfo.GetSington().IsInFreeMode()==false)
        {
            missionImageSlot.gameObject.SetActive(false);
        }
    }


    // Update is called once per frame
    void Update()
    {
        missionImageSlot.FreshInfo(missionCurrentValue);
        trashMasterImageSlot.FreshInfo(trashmasterCurrentTrashWeightValue);
    }


    // A change requested while an earlier one still plays takes over from it and ends at the sum of both.
    public void SetTrashCurrentWeightChange(float targetAddValue, float targetDuration, float targetDelay =0)
    {
        // Killing by id stops the earlier tween while the end value keeps accumulating, so a load
        // at 5 on its way to 10 that gets +4 starts a new tween from 5 to 14; SetUpdate(true)
        // makes it run regardless of Time.timeScale.
        DOTween.Kill("TrashWeight");
        trashmasterEndTrashWeightValue += targetAddValue;
        DOTween.To(()
            => {
                return trashmasterCurrentTrashWeightValue;
            },
            (x) =>
            {
                trashmasterCurrentTrashWeightValue = x;
            },
            trashmasterEndTrashWeightValue, targetDuration).SetUpdate(true).SetEase(Ease.Linear).SetDelay(targetDelay).SetId("TrashWeight");



    }
    public void SetMissionCurrentWeightChange(float targetAddValue, float targetDuration, float targetDelay = 0)
    {
        DOTween.Kill("MissionWeight");
        // Uses the same accumulate-and-restart scheme as the truck load, under its own tween id so
        // the two tweens never cancel each other.
        missionEndValue += targetAddValue;
        DOTween.To(()
            => {
                return missionCurrentValue;
            },
            (x) =>
            {
                missionCurrentValue = x;
            },
            missionEndValue, targetDuration).SetUpdate(true).SetEase(Ease.Linear).SetDelay(targetDelay).SetId("MissionWeight");
    }

    public void InitTotalMissionCount(int totalCount)
    {

        currentMissionCompleteCount = 0;
        TotalMissionCount = totalCount;
    }

    public void FreshComplete(int completeCount)
    {
        // Equal counts return early, so after InitTotalMissionCount the text is not written until
        // the count first changes away from zero.
        if (currentMissionCompleteCount == completeCount)
        {
            return;
        }

        currentMissionCompleteCount = completeCount;
        infoText.text = currentMissionCompleteCount.ToString() + " / " + TotalMissionCount.ToString();


    }

}
