/*
 * Runs one level of the trash-truck game. It loads the level prefab and the player's truck, counts
 * down the level timer, reacts to named notifications, switches camera views and pays out win,
 * fail and endless-mode rewards. Awake reads the level data and sets the static single reference.
 * Start registers the observers and then calls OrdinaryLoad or FreeModLoad, and both reach
 * LoadUserCar. Update lowers the shared time field, which DetactTime watches and ShowWinUI grades
 * when MissionComplete arrives. nowCameraIndex and currentSpecialView are camera state shared by
 * NextCameraView, SetCameraView and CheckSpecialViewName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using VascoGames.Rateme;

public class CarParkGameRule : MonoBehaviour
{
    /// <summary>
    /// 游戏状态
    /// </summary>
    public GameState gameState;

    /// <summary>
    /// 玩家
    /// </summary>
    public GameObject player;

    /// <summary>
    /// 玩家车辆
    /// </summary>
    public RCCCarControllerV2 userCar;

    /// <summary>
    /// 车辆停点的目标 坐标偏移量
    /// </summary>
    public float carTargetOffset;

    /// <summary>
    /// 运动到车辆停点时的 路线检测
    /// </summary>
    public VehiclePositionAiControl userCarPositionAi;

    /// <summary>
    /// 环卫车运行动画
    /// </summary>
    public TrashmasterCarAnimator trashmasterAnimator;

    /// <summary>
    /// 环卫车主观视角 控制
    /// </summary>
    public SpecialCameraView trashmasterSpecialCameraView;

    /// <summary>
    /// 当前丢垃圾视角信息
    /// </summary>
    public SpecialView currentSpecialView;

    /// <summary>
    /// 清理垃圾的 动态视角名
    /// </summary>
    public string clearTrashActionCameraViewName;

    /// <summary>
    /// 收集垃圾的 动态视角名
    /// </summary>
    public string collectTrashActionCameraViewName;

    /// <summary>
    /// 连接垃圾箱的 动态视角名
    /// </summary>
    public string connectTrashcanActionCameraviewName;

    /// <summary>
    /// 第一个视角名
    /// </summary>
    public string firstCameraViewName;


    /// <summary>
    /// 跟随相机
    /// </summary>
    public SmoothFollow followCamera;

    /// <summary>
    /// 相机正常的 父对象
    /// </summary>
    public Transform cameraNormalParent;

    /// <summary>
    /// 相机变换
    /// </summary>
    public Transform cameraTransform;

    /// <summary>
    /// 相机视野列表
    /// </summary>
    public string[] cameraList;

    /// <summary>
    /// UI控制器
    /// </summary>
    public CarParkUICtrl uiCtrl;

    /// <summary>
    /// 当前的 摄像机定位
    /// </summary>
    public int nowCameraIndex;

    /// <summary>
    /// 剩余时间
    /// </summary>
    public float time = 100;

    /// <summary>
    /// Star time thresholds for the current level, cached by DetactTime from the level's g1st, g2st
    /// and g3st values so the coroutine can compare them against the falling timer each frame.
    /// </summary>
    private float s1Time;
    private float s2Time;
    private float s3Time;

    // 血条
    public float hp = 3;

    /// <summary>
    /// 关卡
    /// </summary>
    public int level = 1;

    /// <summary>
    /// 是否读取 excel配置文件数据
    /// </summary>
    public bool loadExcelData;

    /// <summary>
    /// 任务信息
    /// </summary>
    public MissionInfo levelMissionInfo;

    /// <summary>
    /// 环卫车上的垃圾 没有消失时的提示
    /// </summary>
    public List<string> timeToClearTrashStrList = new List<string>();

    /// <summary>
    /// Joins the configured lines with newlines, so a list of ["a","b"] gives "a\nb" and an empty
    /// list gives an empty string.
    /// </summary>
    public string timeToClearTrashStr
    {
        get
        {
            return StringArrayMeessage(timeToClearTrashStrList, true);
        }
    }

    // 清除垃圾前的延迟提示时间
    public float timeToclearTrashStrDelay = 1f;

    /// <summary>
    /// 空间不足提示
    /// </summary>
    public List<string> notEnoughSpaceToColloceNextTrashcanStrList = new List<string>();

    public string notEnoughSpaceToColloceNextTrashcanStr
    {
        get
        {
            return StringArrayMeessage(notEnoughSpaceToColloceNextTrashcanStrList, true);
        }
    }

    /// <summary>
    /// 环卫车太空 提示
    /// </summary>
    public List<string> emptyTrashmasterCurrentTrashWeightList = new List<string>();

    public string emptyTrashmasterCurrentTrashWeight
    {
        get
        {
            return StringArrayMeessage(emptyTrashmasterCurrentTrashWeightList, true);
        }
    }


    // 环卫车剩余容量提示的提示信息
    public MenuTipInfo trashmasterCapacityTips;

    // 环卫车剩余容量 是否空提示
    public float emptyTrashmasterStrDelay = 1f;

    /// <summary>
    /// 是否失败
    /// </summary>
    public bool isFail;

    /// <summary>
    /// 第一关 离场动画的时间
    /// </summary>
    public float firstCarBackwardDuration = 3f;

    /// <summary>
    /// 是否检测了 第一关动画
    /// </summary>
    public bool hasCheckFirstCarBackward;

    /// <summary>
    /// Filled by LoadUserCar from the game data under the key of the selected car; its
    /// current_master key names the container prefab attached to the chassis.
    /// </summary>
    public GameDataEditor.GDECarData nowCarData;

    public TrashcanCreator levelTrashcanCreator;

    public GameObject finalPoint;

    public bool hasWin;

    public bool EditorLevel;

    /// <summary>
    /// Set in Awake in both modes, so other components can reach the rule before Start has loaded
    /// the level.
    /// </summary>
    public static CarParkGameRule single;

    //是否是自由模式
    private bool isFreeMod = false;
    public float notEnoughSpaceStrDelay;
    // 垃圾箱
    public TrashcanLoader trashcanLoader;

    //地面层
    public LayerMask groundLayer;
    public float groundDetectDistance = 10f;

    // 场景上的环卫车
    public TrashmasterBehaviourControl trashmaster;

    /// <summary>
    /// Only story levels are prepared here; in free mode levelTrashcanCreator stays unset until
    /// RandomCreateLevel instantiates a random level during Start.
    /// </summary>
    void Awake()
    {
        if (!ModeInfo.GetSington().IsInFreeMode())
        {
            // Loads the creator for the user's current level and uses its day or night flag both
            // to check the scene and to pick the map variant.
            this.levelTrashcanCreator = TrashcanCreator.LoadLevelTrashcanCreator(Main.Sington().GetUserData().nowlevel);
       
            //现在的数据的关卡是白天 名字里没有Day  
            if ((levelTrashcanCreator.GetIsDayTime() && Application.loadedLevelName.Contains("Night"))
                || (!levelTrashcanCreator.GetIsDayTime() && Application.loadedLevelName.Contains("Day")))
            {
                // If the level data is for daytime but the scene name contains "Night", or the
                // reverse, the game level is loaded again instead of playing a mismatched scene.
                Loading.LoadGameLevel();
                Debug.LogError("Error Level Data");
            }

            uiCtrl.gameMap.ToggleDayTimeMap(levelTrashcanCreator.GetIsDayTime());

            this.level = Main.Sington().GetUserData().nowlevel;
        }

        single = this;
    }

    /// <summary>
    /// Order matters here: isFreeMod is set before either loader runs, and the FinalPoint lookup
    /// comes after loading because the level prefab may be what brings that tagged object into the
    /// scene.
    /// </summary>
    void Start()
    {
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob();

        // Each registered name matches a public or private method of this class taking a
        // Notification, so renaming one of those methods silently stops it from receiving its
        // notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "HitSomeThing");
        NotificationCenter.DefaultCenter.AddObserver(this, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "UnRideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "ClearTrash");
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckTrashmasterRemainCapacity");
        NotificationCenter.DefaultCenter.AddObserver(this, "TimeToClearTrash");
        NotificationCenter.DefaultCenter.AddObserver(this, "NotEnoughSpaceToColloceNextTrashcan");
        NotificationCenter.DefaultCenter.AddObserver(this, "TrashmasterEmptyWarning");
        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerDeathHole");
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckFirstLevelAnimation");
        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
        NotificationCenter.DefaultCenter.AddObserver(this, "HideClearTrashButton");

        // Invoke finds PlayMusic by name, so the string must track the method name.
        this.Invoke("PlayMusic", 0.1f);

        isFreeMod = ModeInfo.GetSington().IsInFreeMode();

        if (ModeInfo.GetSington().IsInFreeMode())
        {
            FreeModLoad();
        }
        else
        {
            OrdinaryLoad();
        }

        finalPoint = GameObject.FindGameObjectWithTag("FinalPoint");

        // Cleared only after the first load, so the first RandomCreateLevel call during Start
        // skips its re-entry block, and only later calls from FreeLevelComplete reset the start
        // point and camera.
        isFirstInGame = false;
    }

    /// <summary>
    /// 加载用户车辆
    /// </summary>
    private void LoadUserCar()
    {
        // Only one truck is ever created; later calls, for example on each new random level, reuse
        // the existing userCar.
        if (this.userCar == null)
        {
            GameObject nowSelectCarCreateTranslorm = levelTrashcanCreator.carStartPoint.gameObject;

            // 获得垃圾车的底部坐标
            Vector3 nowSelectCarCreatePos = SetGroundPosition.GetGroundPosition(nowSelectCarCreateTranslorm.transform.position, groundDetectDistance, groundLayer) + Vector3.up * carTargetOffset;

            // The car prefab path is "Bus/" plus the user's selected car name, and it is spawned
            // at the ground height under the start point raised by carTargetOffset, keeping the
            // start point's rotation.
            var carObject = (GameObject)GameObject.Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar), nowSelectCarCreatePos, nowSelectCarCreateTranslorm.transform.rotation);


            //初始車型
            Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowcar, out this.nowCarData);
            // The container prefab is attached under the chassis child "Chassis/ContainerPosition"
            // and its local position and rotation are zeroed so it sits exactly on that mount
            // point.
            var container = (GameObject)GameObject.Instantiate(Resources.Load("Bus/" + nowCarData.current_master.Key));
            container.transform.parent = carObject.transform.FindChild("Chassis/ContainerPosition");
            container.transform.localPosition = Vector3.zero;
            container.transform.localRotation = Quaternion.identity;
            // The animator and special camera view are looked up only after the container is
            // parented, so components inside the container are found as well.
            this.trashmasterAnimator = carObject.GetComponentInChildren<TrashmasterCarAnimator>();
            this.trashmasterAnimator.Init();
            this.trashmasterAnimator.gameRule = this;
            this.trashmasterSpecialCameraView = carObject.GetComponentInChildren<SpecialCameraView>();

            this.userCar = carObject.GetComponent<RCCCarControllerV2>();
            this.followCamera.target = carObject.transform;
            this.followCamera.UpdateCamera(true);

            //停止掉 这个
            nowSelectCarCreateTranslorm.SetActive(false);
        }
    }

    /// <summary>
    /// Runs for the whole level and walks the three thresholds in order s3Time, s2Time, s1Time,
    /// showing BestStar1, BestStar2 and BestStar3 as time falls to each one and showing the next
    /// target on the best-time label. With thresholds 60, 40 and 20 and a start time of 100, the
    /// first star tween plays once time reaches 60.
    /// </summary>
    IEnumerator DetactTime()
    {
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;
        this.uiCtrl.bestTime.text = this.uiCtrl.GetTimeString(s3Time);
        // Each wait loop yields one frame per pass, so the coroutine costs one comparison per
        // frame until the level ends.
        while (this.time > s3Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar1");
        this.uiCtrl.bestTime.text = this.uiCtrl.GetTimeString(s2Time);
        while (this.time > s2Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar2");
        this.uiCtrl.bestTime.text = this.uiCtrl.GetTimeString(s1Time);
        while (this.time > s1Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar3");
        this.uiCtrl.bestTime.text = this.uiCtrl.GetTimeString(s1Time);
    }

    

    /// <summary>
    /// Endless mode sets an effectively unlimited timer, so the Update fail check, which is skipped
    /// in free mode anyway, cannot trigger, and it resets the session reward total before
    /// generating the first random level.
    /// </summary>
    void FreeModLoad()
    {
        UITween.SetTweenTarget("FreeHideAnim");

        this.time = 999999;
        this.FreeRewardMoney = 0;

        RandomCreateLevel();

        if (GoogleAnalyticsV4.instance)
        {
            GoogleAnalyticsV4.instance.LogEvent("PlayLevel", "EndlessMode", "money", 0);
        }
    }

    /// <summary>
    /// 获得 场景上 环卫车的引用
    /// </summary>
    /// <param name="note"></param>
    public void RecivedTrashmaster(NotificationCenter.Notification note)
    {
        // The notification sender is cast directly, so the notification has to be sent by a
        // TrashmasterBehaviourControl.
        this.trashmaster = (TrashmasterBehaviourControl)note.sender;
    }

    // 随机生成的 对象的关卡id
    int nowLevelIndex;

    /// <summary>
    /// Bounds for the random level index; Random.Range with ints excludes the maximum, so the
    /// defaults pick from Level4 to Level19.
    /// </summary>
    public int randomLevelMinIndex = 4;

    public int randomLevelMaxIndex = 20;
    

    /// <summary>
    /// 随机生成关卡
    /// </summary>
    void RandomCreateLevel()
    {
        // Any previous level's displayed trashcans are cleared and its object destroyed before the
        // new level prefab is instantiated.
        if (levelTrashcanCreator)
        {
            levelTrashcanCreator.ClearShowTrashcan();
            Destroy(levelTrashcanCreator.gameObject);
        }

        // 随机到一个关卡id
        nowLevelIndex = UnityEngine.Random.Range(randomLevelMinIndex, randomLevelMaxIndex);
        Debug.Log("载入第+ ["+nowLevelIndex+"] 关");

        this.level = nowLevelIndex;

        // The level prefab is loaded from "Level/Level" plus the chosen index, so each index in
        // the range needs a matching resource.
        this.levelTrashcanCreator = ((GameObject)GameObject.Instantiate(Resources.Load("Level/Level" + nowLevelIndex))).GetComponent<TrashcanCreator>();

        if (this.userCar == null)
        {
            LoadUserCar();
        }

        // The animator, the scene trashmaster's mission info and levelMissionInfo are all reset
        // before LevelInit, so each random level starts from empty counters.
        if (this.trashmasterAnimator)
        {
            this.trashmasterAnimator.Init();
        }

        if (this.trashmaster)
        {
            this.trashmaster.currentMissionInfo.Init();
            Debug.Log("重置目标垃圾信息");
        }

        
        this.levelMissionInfo.Init();
        this.levelTrashcanCreator.LevelInit();

       

        // On levels after the first in a session the existing truck is kept, so the new level's
        // start point is hidden and the follow camera is re-targeted and snapped onto the truck.
        if (isFirstInGame == false)
        {
            GameObject nowSelectCarCreateTranslorm = levelTrashcanCreator.carStartPoint.gameObject;
            //第一次进入游戏是不存在的
            nowSelectCarCreateTranslorm.SetActive(false);
            this.trashmasterAnimator.Init();
            this.followCamera.target = userCar.transform;
            this.followCamera.UpdateCamera(true);
        }
    }

    /// <summary>
    /// In an editor level, the level creator and truck are expected to exist in the scene already,
    /// and time starts at 1 and counts up in Update instead of down.
    /// </summary>
    void OrdinaryLoad()
    {
        if (!EditorLevel)
        {
            this.level = Main.Sington().GetUserData().nowlevel;

            this.levelTrashcanCreator = ((GameObject)GameObject.Instantiate(Resources.Load("Level/Level" + this.level))).GetComponent<TrashcanCreator>();
            // The countdown starts from the level table's Time value for this level.
            this.time = Main.Sington().GetNowLevelData(this.level).Time;

            if (this.userCar == null)
            {
                LoadUserCar();
            }
        }
        else
        {
            this.time = 1f;
        }

        UITween.SetTweenHide("FreeHideAnim");

        this.levelTrashcanCreator.LevelInit();
        this.levelMissionInfo.Init();

        // Level 2 shows one of two tutorial tips one second after loading: TipLevel2 when the
        // truck already holds at least its full capacity, otherwise TipLevel2_2 when the target
        // trash weight equals the initial left weight.
        if (Main.Sington().GetUserData().nowlevel == 2)
        {
            if (this.levelMissionInfo.trashmasterCurrentTrashWeightValue >= this.levelMissionInfo.trashmasterFullCapacityValue)
            {
                Debug.Log("ZZZZZZ:" + this.levelMissionInfo.trashmasterCurrentTrashWeightValue);
                Debug.Log("DDDDDD:" + this.levelMissionInfo.trashmasterFullCapacityValue);
                this.Invoke("ShowTipLevel2", 1);
            }
            else if (this.levelMissionInfo.levelData.targetTrashWeight - this.levelMissionInfo.levelData.initLeftWeight == 0)
            {
                this.Invoke("ShowTipLevel2_2", 1);
            }
        }

        // Star tracking starts only after LevelInit and mission init, so the thresholds read are
        // those of the level just loaded.
        this.StartCoroutine(this.DetactTime());

        if (GoogleAnalyticsV4.instance)
        {
            GoogleAnalyticsV4.instance.LogEvent("PlayLevel", "Level" + level, "money", 0);
        }
    }

    /// <summary>
    /// True until the end of Start; RandomCreateLevel reads it to tell the initial free-mode load
    /// from later reloads.
    /// </summary>
    private bool isFirstInGame  = true;


    /// <summary>
    /// Handles only the first notification it receives; the flag is set before any branch so later
    /// notifications return at once.
    /// </summary>
    public void CheckFirstLevelAnimation(NotificationCenter.Notification note)
    {
        // 只有第一次获得环卫车引用时会被执行。以后不会再次被执行
        if (this.hasCheckFirstCarBackward)
            return;


        this.hasCheckFirstCarBackward = true;

        // 第一关有小动画
        if (this.level == 1 && !this.isFreeMod)
        {
            //第一个关卡 有特殊的 倒车入库动画
            var targetBackwardPoint = this.levelTrashcanCreator.transform.FindChild("TargetbackwardPoint");
            // If the level 1 prefab has no child named "TargetbackwardPoint", the reversing
            // animation is skipped and FinishFirstLevelAnimation is never called from here.
            if (targetBackwardPoint != null)
            {
                this.userCarPositionAi = userCar.gameObject.GetComponent<VehiclePositionAiControl>();
                // The truck's position AI drives it to the target point and calls
                // FinishFirstLevelAnimation when done, which gives control back to the player.
                userCarPositionAi.BeginMoveTargetPosition(targetBackwardPoint, userCarPositionAi.pointCondition, this.FinishFirstLevelAnimation);
            }
        }
        else if (Main.Sington().GetUserData().nowlevel == 3 && !this.isFreeMod)
        {
            // Level 3 shows its tip after half a second through a name-based Invoke.
            this.Invoke("ShowTipLevel3", 0.5f);
        }
    }

    public void FinishFirstLevelAnimation()
    {
        this.userCar.canControl = true;
        this.ShowTipLevel1();
    }


    private void ShowTipLevel1()
    {
        GameObject.Instantiate(Resources.Load("TipLevel1"));
    }

    private void ShowTipLevel2()
    {
        GameObject.Instantiate(Resources.Load("TipLevel2"));
    }
    private void ShowTipLevel2_2()
    {
        GameObject.Instantiate(Resources.Load("TipLevel2_2"));
    }

    private void ShowTipLevel3()
    {
        GameObject.Instantiate(Resources.Load("TipLevel3"));
    }
    private void ShowTipLevel3_2()
    {
        GameObject.Instantiate(Resources.Load("TipLevel3_2"));
    }

    private void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
        MasterAudio.TriggerRandomPlaylistClip();
    }

    /// <summary>
    /// The timer only counts down while time is positive, the game is not paused and the truck is
    /// not in its action, trash-clearing or collecting state, so those animations do not cost the
    /// player time.
    /// </summary>
    void Update()
    {
        if (!this.EditorLevel)
        {
            // 大于0 时 剩余时间 减少
            if (time > 0)
            {
                // trashmasterAnimator is read every frame, so it must have been set by LoadUserCar
                // or by the scene before the first Update in a non-editor level.
                if (!(trashmasterAnimator.trashmaster.inActionState || trashmasterAnimator.trashmaster.inClearTrashState || trashmasterAnimator.trashmaster.inCollectingTrashState))
                {
                    if (gameState != GameState.pause)
                        time -= Time.deltaTime;
                }
            }
        }
        else
        {
            // Editor levels count time upward from the value set in OrdinaryLoad.
            time += Time.deltaTime;

        }

        // 小于0时 导致关卡失败
        if (!this.isFreeMod && time <= 0 && !this.isFail)
        {
            time = 0;
            
            this.isFail = true;
            this.uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1f, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }

    /// <summary>
    /// Sets the custom time scale to zero and the state to pause, which also stops the countdown in
    /// Update, before opening the fail panel.
    /// </summary>
    void ShowFail()
    {
        TimeManager.scale = 0;
        gameState = GameState.pause;
        this.uiCtrl.OpenFail();
    }

    /// <summary>
    /// 垃圾停车 派件完成
    /// 当车辆 到达
    /// park area 时 通知游戏规则
    /// </summary>
    /// <param name="note"></param>
    void ParkComplete(NotificationCenter.Notification note)
    {
        //通过摄像机动画 看到人上下车
        this.followCamera.ChangeCameraByName("Camera2");
        this.userCar.canControl = false;
    }

    public void TriggerDeathHole(NotificationCenter.Notification note)
    {
        CarDead();
    }

    /// <summary>
    /// 通知游戏规则 触发了下 车辆可以控制了
    /// </summary>
    /// <param name="note"></param>
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        // Restores the camera view that nowCameraIndex pointed at before the park sequence.
        this.userCar.canControl = true;
        // 从第三个开始
        this.followCamera.ChangeCameraByName(this.cameraList[nowCameraIndex]);

    }

    /// <summary>
    /// 任务完成
    /// </summary>
    /// <param name="note"></param>
    private void MissionComplete(NotificationCenter.Notification note)
    {
        // Ordinary levels freeze the game, stop the playlist and open the win UI after a
        // two-second delay; free mode instead pays a reward and loads another random level at
        // once.
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob();

        if (!ModeInfo.GetSington().IsInFreeMode())
        {
            this.hasWin = true;
            TimeManager.scale = 0;
            gameState = GameState.pause;
            MasterAudio.StopAllPlaylists();
            MasterAudio.PlaySound("LevelComplete");
            DOVirtual.DelayedCall(2, ShowWinUI);
        }
        else
        {
            FreeLevelComplete();

        }
    }

    // 自由模式 获得的 奖励。
    int FreeRewardMoney;

    /// <summary>
    /// FreeRewardMoney is the running total for this endless session, while the user's money grows
    /// by 1500 each time; after three completions the add animation shows 4500.
    /// </summary>
    void FreeLevelComplete()
    {
        FreeRewardMoney += 1500;

        Main.Sington().GetUserData().money += 1500;

        UITextAddAnimation.PlayAddAnim(FreeRewardMoney);
       
        FreeModHit.ShowHit("mission complete  +1500!", 2);
        MasterAudio.PlaySound("Buy");

        // Null trash points are cleared on the current level creator just before RandomCreateLevel
        // destroys it and builds the next level.
        this.levelTrashcanCreator.ClearNullAvailableTrashPoint();
        RandomCreateLevel();
    }

    /// <summary>
    /// Same fail sequence as the timeout branch in Update, but runs without checking isFail or the
    /// mode; setting isFail here keeps the Update branch from firing again.
    /// </summary>
    public void CarDead()
    {
        time = 0;

        this.isFail = true;
        this.uiCtrl.ShowInfo("Time Out!");
        DOVirtual.DelayedCall(1f, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    void RideCar(NotificationCenter.Notification note)
    {
        this.player.SetActive(false);
        // The notification data must hold a RideTriger under the key "RideCar"; the camera follows
        // that trigger's car in the "Camera2" view while the player object is hidden.
        this.followCamera.target = ((RideTriger)note.data["RideCar"]).car.transform;
        this.followCamera.ChangeCameraByName("Camera2");
    }

    void UnRideCar(NotificationCenter.Notification note)
    {
        this.player.SetActive(true);
        this.followCamera.target = this.player.transform;
        // The player reappears at the ride trigger's position, not at the car's current position.
        this.player.transform.position = ((RideTriger)note.data["RideCar"]).transform.position;
        this.followCamera.ChangeCameraByName("Camera1");
    }

    /// <summary>
    /// 成功 能璎璎 
    /// </summary>
    void ShowWinUI()
    {
        this.hasWin = true;
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        int stargrade = 0;
        float waitTime = 1;

        // 是否评星了
        if (time > Main.Sington().GetNowLevelData(this.level).g1st)
        {
            waitTime += 0.3f;
            UITween.ShowTween("Star1");
            stargrade++;
        }

        if (time > Main.Sington().GetNowLevelData(this.level).g2st)
        {
            UITween.ShowTween("Star2");
            waitTime += 0.3f;
            stargrade++;
        }

        if (time > Main.Sington().GetNowLevelData(this.level).g3st)
        {
            UITween.ShowTween("Star3");
            waitTime += 0.3f;
            stargrade++;
        }

        int getMoney = 0;
        int add_star = 0;
        // Money is paid only for stars beyond the best already stored. With 2 stars now, 1 stored
        // and a level money of 100, add_star is 1 and getMoney is 100, and the stored best becomes
        // 2.
        if (stargrade > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            //增加的星星数量
            //更新用户数据
            add_star = stargrade - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            getMoney = (stargrade - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(this.level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = stargrade;
           
        }
        // 是否是打开了 下一关
        var nextLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
        // GetNowLevelData returns null past the last level, and then nothing is unlocked.
        if (nextLevelData != null)
        {
            nextLevelData.isunlcok = true;
        }

        this.uiCtrl.SetWinInfo(getMoney, (int)(time * Main.Sington().GetNowLevelData(this.level).bounsRatio),
            "x" + add_star, "x" + Main.Sington().GetNowLevelData(this.level).money, "x" + (int)this.time, "x" + ((int)Main.Sington().GetNowLevelData(this.level).bounsRatio).ToString());

        // The time bonus is the remaining time multiplied by bounsRatio and truncated to an int:
        // 50 seconds at a ratio of 2 adds 100 on top of getMoney.
        Main.Sington().GetUserData().money += getMoney + (int)(time * Main.Sington().GetNowLevelData(this.level).bounsRatio);


        DOVirtual.DelayedCall(waitTime, () => {UITween.ShowTween("winOver"); });


        // 当金币足够购买车辆时 提示 购买
        var cars = Main.Sington().GetKeysBySchema("Car");
        // This runs after the reward has been added, so newly earned coins count. The loop stops
        // at the first locked car the user can afford, so the buy hint is scheduled at most once.
        for (int i = 0; i < cars.Count; i++)
        {
            GameDataEditor.GDECarData info;

            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(cars[i], out info);

            if (!info.isunlcok && Main.Sington().GetUserData().money >= info.money)
            {
                DOVirtual.DelayedCall(waitTime, () => { UITween.ShowTween("ToBuyNewCar"); });
                break;
            }
        }

        //检查是否解锁无限模式 解锁时写入通知消息
        if (ModeInfo.GetSington().NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber && PlayerPrefs.GetInt(ModeInfo.GetSington().HaveEnteredFreeMode) == 0)
        {
            FreeModHit.ShowHit("ENDLESS MODE  has been unlocked !!!");
        }


        // 完成关卡是否评价界面
        UITween.HideTween("RateOver");
        DOVirtual.DelayedCall(waitTime + 0.5f, () => { RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), () => { UITween.ShowTween("RateOver"); }); });
    }


    /// <summary>
    /// 环卫车 碰撞到 某些游戏对象 时 通知游戏规则
    /// </summary>
    /// <param name="note"></param>
    void HitSomeThing(NotificationCenter.Notification note)
    {
    }

    /// <summary>
    /// Camera stepping is ignored while the truck is not controllable, such as during park
    /// sequences and the level 1 reversing animation.
    /// </summary>
    public void CameraNextChange()
    {
        // 只有在 控制状态下 才进行镜头切换
        if (!this.userCar.canControl)
            return;

        this.NextCameraView();
    }

    /// <summary>
    /// 切换动态的 摄像机方位
    /// </summary>
    /// <param name="actionViewFlag"></param>
    public void ToggleActionCameraView(ActionFlags actionViewFlag)
    {
        // A step of 0 re-applies the current list view, or moves past the trashcan-connect view,
        // and the camera is then snapped to it.
        if (actionViewFlag == ActionFlags.None)
        {
            NextCameraView(0);
            this.followCamera.UpdateCamera(true);
        }
        else if (actionViewFlag == ActionFlags.CollectTrashAction)
        {
            // The action view name is given to the follow camera only when it matches a special
            // view on the truck. Setting cameraName this way is what makes NextCameraView refuse
            // normal steps during the action.
            if (this.CheckSpecialViewName(this.collectTrashActionCameraViewName))
            {
                this.followCamera.ChangeCameraByName(this.collectTrashActionCameraViewName);
            }
        }
        else if (actionViewFlag == ActionFlags.ClearTrashAction)
        {
            if (this.CheckSpecialViewName(this.clearTrashActionCameraViewName))
            {
                this.followCamera.ChangeCameraByName(this.clearTrashActionCameraViewName);
            }
        }


    }

    /// <summary>
    /// 下一个摄像机位置
    /// </summary>
    /// <param name="nextStep"></param>
    public void NextCameraView(int nextStep = 1)
    {
        // While an action view is active, only a zero step, used by ToggleActionCameraView when
        // the action ends, gets through.
        if (followCamera.cameraName == collectTrashActionCameraViewName || followCamera.cameraName == clearTrashActionCameraViewName)
        {
            // 0时是 为了更新当前动态视角信息
            if (nextStep != 0)
            {
                return;
            }
        }
        // 如果 当前是 连接垃圾箱的摄像机位置 那么切换到下一个 时 按照 步伐为0执行
        if (this.cameraList[nowCameraIndex] == connectTrashcanActionCameraviewName && nextStep == 0)
        {
            nextStep = 1;
        }
        nowCameraIndex += nextStep;
        SetCameraView(nowCameraIndex);
    }

    /// <summary>
    /// 设置摄像机 目标视角
    /// </summary>
    /// <param name="targetCameraView"></param>
    public void SetCameraView(int targetCameraView)
    {
        nowCameraIndex = targetCameraView;
        // The index wraps around the list, so cameraList must not be empty. With four entries and
        // an index of 3, a step of 1 gives 4 % 4 = 0.
        nowCameraIndex = nowCameraIndex % cameraList.Length;
        // If the name is a special view, CheckSpecialViewName has already attached the camera to
        // it, and the follow camera is not told.
        if (!this.CheckSpecialViewName(this.cameraList[nowCameraIndex]))
        {
            // When the follow camera rejects the name, it moves on to the following list entry.
            if (!followCamera.ChangeCameraByName(cameraList[nowCameraIndex]))
            {
                //如果视角有问题 那么切换下一个视角
                NextCameraView(1);
            }
            else
            {
                // 如果是第一个视角或者 时 垃圾箱连接视角 需要更新下 相机
                if (followCamera.cameraName == firstCameraViewName ||
                    this.followCamera.cameraName == this.connectTrashcanActionCameraviewName)
                {
                    followCamera.UpdateCamera(true);
                }
            }

        }
    }

    /// <summary>
    /// 检查传入的名称 是否是 主观视角
    /// 是则 控制相机 主观视角
    /// </summary>
    /// <param name="targetViewName"></param>
    /// <returns></returns>
    private bool CheckSpecialViewName(string targetViewName)
    {
        // The second argument is passed as true on every call from this class.
        var specialView = this.trashmasterSpecialCameraView.SetSpecialView(targetViewName, true);
        // 如果是有效的 
        if (specialView != null)
        {
            this.SetCameraParent(specialView);
            return true;
        }
        else
        {
            if (this.currentSpecialView != null)
            {
                this.SetCameraParent(null);
            }
            return false;
        }
    }

    /// <summary>
    /// 设置相机的 父对象
    /// 当父对象为空时 +设置会 正常跟随视角
    /// </summary>
    /// <param name="targetSpecialView"></param>
    private void SetCameraParent(SpecialView targetSpecialView)
    {

        // 当设置 为空时 相机返回
        if (targetSpecialView == null)
        {
            this.cameraTransform.parent = this.cameraNormalParent;
            cameraTransform.localPosition = Vector3.zero;
            cameraTransform.localRotation = Quaternion.identity;
        }
        else
        {
            this.cameraTransform.parent = targetSpecialView.targetTransform;
            cameraTransform.localPosition = Vector3.zero;
            cameraTransform.localRotation = Quaternion.identity;
        }


        //更新当前的 主观视角信息
        this.currentSpecialView = targetSpecialView;
    }

    /// <summary>
    /// 清理垃圾
    /// </summary>
    /// <param name="note"></param>
    public void ClearTrash(NotificationCenter.Notification note)
    {
        // The sender must be a ParkArea; its transform becomes the stop stage that the animator
        // uses for the clearing animation.
        var parkArea = (ParkArea)note.sender;
        trashmasterAnimator.currentStopStageTransform = parkArea.transform;

        // When the toggle call returns false, clearing starts right away instead of waiting for
        // the button press.
        if (!this.uiCtrl.ToggleClearTrashToggle(true))
        {
            this.ClearTrashButtonClick();
        }


    }
    /// <summary>
    /// 点击清理垃圾按钮
    /// </summary>
    public void ClearTrashButtonClick()
    {
        // Passing null is accepted because HideClearTrashButton does not read the notification.
        this.HideClearTrashButton(null);
        trashmasterAnimator.ClearTrash();
    }
    /// <summary>
    /// 玩家 搬起垃圾箱 后 检查待执行任务
    /// 当环卫车装载的垃圾容量大于 设定值时触发环卫车停留
    /// </summary>
    /// <param name="note"></param>
    public void CheckTrashmasterRemainCapacity(NotificationCenter.Notification note)
    {
        //检查 环卫车还剩下的空间容量
        if (levelMissionInfo.trashmasterFullCapacityValue - levelMissionInfo.trashmasterCurrentTrashWeightValue < this.trashcanLoader.GetMaximunTrashWeight())
        {
            // 可用空间不够 装载下一个垃圾箱时
            // 清理垃圾
            this.TimeToClearTrash(null);
        }
        else if (Main.Sington().GetUserData().nowlevel == 2)
        {
            // On level 2, when the load reaches the target weight minus the initial left weight,
            // the second tutorial tip is shown after one second.
            if (levelMissionInfo.levelData.targetTrashWeight - levelMissionInfo.levelData.initLeftWeight <= levelMissionInfo.trashmasterCurrentTrashWeightValue)
            {
                this.Invoke("ShowTipLevel2_2", 1);
            }
        }
    }

    /// <summary>
    /// 时间到达清理垃圾的预提示信息时触发
    /// </summary>
    /// <param name="note"></param>
    public void TimeToClearTrash(NotificationCenter.Notification note)
    {
        // The timed tip is limited to story levels above 3; earlier levels rely on their tutorial
        // tips instead.
        if (Main.Sington().GetUserData().nowlevel > 3 && !this.isFreeMod)
        {
            DOVirtual.DelayedCall(timeToclearTrashStrDelay, () => trashmasterCapacityTips.ShowTip(timeToClearTrashStr));
        }
    }

    /// <summary>
    /// 检查当前 车辆 垃圾量 是否超出垃圾车的最大容量
    /// </summary>
    /// <returns></returns>
    public bool GetNowCarFullCapacity()
    {
        // Uses >=, so a truck loaded to exactly its capacity counts as full.
        return levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue;
    }

    /// <summary>
    /// 当环卫车装满 垃圾 时无法填充下一个垃圾桶
    /// </summary>
    /// <param name="note"></param>
    public void NotEnoughSpaceToColloceNextTrashcan(NotificationCenter.Notification note)
    {

        //满了的话开放丢弃按钮
        if (levelMissionInfo.trashmasterCurrentTrashWeightValue >= levelMissionInfo.trashmasterFullCapacityValue)
        {
            // Acts only when the truck is full. Level 3 shows its second tutorial prefab, and
            // later story levels show the joined not-enough-space text in the capacity tip.
            if (Main.Sington().GetUserData().nowlevel == 3 && !this.isFreeMod)
            {
                ShowTipLevel3_2();
            }
            else if (Main.Sington().GetUserData().nowlevel > 3 && !this.isFreeMod)
            {
                trashmasterCapacityTips.ShowTip(notEnoughSpaceToColloceNextTrashcanStr);
            }

        }

    }

    /// <summary>
    /// 环卫车太空时
    /// </summary>
    /// <param name="note"></param>
    public void TrashmasterEmptyWarning(NotificationCenter.Notification note)
    {

        // Avoids restarting the tip while the same empty-truck text is still animating; it is
        // shown again when another text is up or the tween has finished.
        if (this.trashmasterCapacityTips.infoTextMesh.text != this.emptyTrashmasterCurrentTrashWeight
            || !this.trashmasterCapacityTips.IsTweening())
        {
            if (Main.Sington().GetUserData().nowlevel > 3 && !this.isFreeMod)
            {
                trashmasterCapacityTips.ShowTip(emptyTrashmasterCurrentTrashWeight);
            }

        }
    }

    /// <summary>
    /// 停止清理垃圾
    /// </summary>
    /// <param name="note"></param>
    public void HideClearTrashButton(NotificationCenter.Notification note)
    {
        this.uiCtrl.ToggleClearTrashToggle(false);
    }


    public void ShowPause()
    {
        // 只有控制时可以 暂停
        if (!userCar.canControl ||this.hasWin)
            return;

        TimeManager.scale = 0;

        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        // Restores the custom time scale before closing the panel; the game state itself is left
        // unchanged.
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }

    //切换音乐
    public void ChangeMusic()
    {
        MasterAudio.TriggerNextPlaylistClip();
    }

    public void OnMenu()
    {
        // Each scene change first resets the time scale to 1, because pause, fail and win leave it
        // at 0.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("LevelSelect", "Loading");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    public void OnNextLevel()
    {
        // After the last level there is no next level data, so the player goes back to the cover
        // scene and nowlevel stays unchanged.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }
        // The next level is chosen by incrementing nowlevel and then going through the garage
        // scene rather than loading the level directly.
        Main.Sington().GetUserData().nowlevel++;

        //下一关
        OnGarage();
    }

    public void OnGarage()
    {
        Loading.LoadScene("Garage", "Loading");
       
    }

    /// <summary>
    /// 获得数组字符串
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    public string StringArrayMeessage(List<string> array, bool addNextLine)
    {
        // Builds the text by repeated concatenation, adding a newline between entries only when
        // addNextLine is true, so no newline follows the last entry.
        string str = string.Empty;
        for (int i = 0; i < array.Count; i++)
        {
            str += array[i];

            if (i != array.Count - 1 && addNextLine)
            {
                str += "\n";
            }
        }

        return str;
    }


    /// <summary>
    /// Editor context-menu action that reports completion of a level with a random integer id,
    /// taken with the maximum excluded, to run the rating flow, and shows a message box when the
    /// rating callback runs.
    /// </summary>
    [ContextMenu("AddLevelId")]
    public void AddLevelId()
    {
        RatemeLevelHandler.GetInstance().CompleteLevel(UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue).ToString(), () =>
                {
                    MessageBox.ShowTip("Show Button", "OK");
                });
    }
}
