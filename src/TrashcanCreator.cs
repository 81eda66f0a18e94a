/*
 * Builds a level's trash cans in weighted waves and reveals them one wave at a time. LevelInit
 * fetches the level data, spawns every wave up front at random free maker points until the spawned
 * weight reaches the target minus the starting leftover, and shows wave 0. Each cleared can's
 * weight notice adds to the cleared total, and once the shown but uncleared weight drops below the
 * level's threshold the next wave is shown. Editor menu commands lay out maker points and preview
 * cans from child objects, and a static accessor returns the last awakened instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using GameDataEditor;
public class TrashcanCreator : MonoBehaviour
{
    /// <summary>
    /// 垃圾桶加载
    /// </summary>
    public TrashcanLoader trashcanLoader;
    /// <summary>
    /// 垃圾车起始位置
    /// </summary>
    public Transform carStartPoint;
    /// <summary>
    /// 创建位置随机
    /// </summary>
    public List<TrashMakerPoint> availableTrashPointList = new List<TrashMakerPoint>();
    public List<TrashMakerPoint> unavailableTrashPointList = new List<TrashMakerPoint>();
    /// <summary>
    /// 当前关卡数据
    /// </summary>
    public GDELevelDataData currentLevelData;
    public LevelMap currentLevelMap;
    /// <summary>
    /// 当前已投入垃圾量
    /// </summary>
    public float trashCurrentExitWeight = 0;
    /// <summary>
    /// 当前显示垃圾量
    /// </summary>
    public float trashCurrentShowWeight = 0;
    /// <summary>
    /// 当前已经清除垃圾量
    /// </summary>
    public float trashCurrentClearWeight = 0;
    /// <summary>
    /// 当前创建波数索引
    /// </summary>
    public int currentCreateWaveIndex = 0;
    /// <summary>
    /// 当前显示波数索引
    /// </summary>
    public int currentShowWaveIndex = 0;
    /// <summary>
    /// 还未显示批次垃圾桶
    /// </summary>
    public List<TrashcanConnectInfo> unShowedTrashcanInfoList = new List<TrashcanConnectInfo>();
    public List<TrashcanConnectInfo> showedTrashcanInfo = new List<TrashcanConnectInfo>();
    /// <summary>
    /// 工厂派遣区域，用于标记为交通障碍
    /// </summary>
    public List<ParkArea> trashFactoryTargetParkArea = new List<ParkArea>();
    /// <summary>
    /// Runtime copies of the factory park areas made in Start; the authored originals are only
    /// deactivated, and only these copies are destroyed by ClearShowTrashcan.
    /// </summary>
    private List<ParkArea> temTrashFactoryTargetParkArea = new List<ParkArea>();
    /// <summary>
    /// 清理创建的车道信息
    /// </summary>
    public void ClearShowTrashcan()
    {
        // Removes and destroys the front entry until the list is empty; unshown cans and the maker
        // point lists are left untouched.
        while (showedTrashcanInfo.Count > 0)
        {
            GameObject temObj = showedTrashcanInfo[0].gameObject;
            showedTrashcanInfo.Remove(showedTrashcanInfo[0]);
            Destroy(temObj);
        }
        while (temTrashFactoryTargetParkArea.Count > 0)
        {
            GameObject temObj = temTrashFactoryTargetParkArea[0].gameObject;
            temTrashFactoryTargetParkArea.Remove(temTrashFactoryTargetParkArea[0]);
            Destroy(temObj);
        }
    }
    // getter singleton
    private static TrashcanCreator instance = null;
    public static TrashcanCreator GetInstance()
    {
        return instance;
    }
    public void Awake()
    {
        // Each Awake overwrites the shared instance, so with several creators the last one to wake
        // is returned.
        TrashcanCreator.instance = this;
    }
    public void LevelInit()
    {
        currentLevelData = Main.Sington().GetNowLevelData(CarParkGameRule.single.level);
        // Order matters: points are tidied and all waves created before wave 0 is shown, since
        // showing only moves cans already waiting in the unshown list.
        ExtensityMethod.ClearNullItem(ref availableTrashPointList);
        CreateAllTrashInOneTime();//设置参数,//添加箭头
        ShowTargetWaveTrashcanCollection(currentShowWaveIndex);

    }
    void Start()
    {
        // Listens for the notice that HasClear posts when a can is cleared.
        NotificationCenter.DefaultCenter.AddObserver(this, "TrashcanCurrentTotalWeightChange");
        for (int i = 0; i < trashFactoryTargetParkArea.Count; i++)
        {
            if (trashFactoryTargetParkArea[i] != null)
            {
                trashFactoryTargetParkArea[i].gameObject.SetActive(false);
                // Each authored park area is hidden and replaced by a copy of the map's factory
                // prefab at the same pose, so currentLevelMap must be assigned before Start.
                GameObject temObj = Instantiate(currentLevelMap.trashFactoryParkAreaPrefab.gameObject);
                temObj.transform.position = trashFactoryTargetParkArea[i].transform.position;
                temObj.transform.rotation = trashFactoryTargetParkArea[i].transform.rotation;
                temTrashFactoryTargetParkArea.Add(temObj.GetComponent<ParkArea>());
            }
        }

    }
    [ContextMenu("SaveInfo")]
    public void SaveInfos()
    {
        carStartPoint = transform.FindChild("CarStartPoint");
        trashFactoryTargetParkArea.Clear();
        trashFactoryTargetParkArea.AddRange(gameObject.GetComponentsInChildren<ParkArea>());
        List<TrashcanControl> temAllPoint = new List<TrashcanControl>();
        temAllPoint.AddRange(gameObject.GetComponentsInChildren<TrashcanControl>());
        // With no cans placed as children, the existing maker point children are just snapped to
        // ground height; otherwise one maker point is kept per can, in child order.
        if (temAllPoint.Count == 0)//提供编辑器里面即将创建的位置
        {
            availableTrashPointList.Clear();
            availableTrashPointList.AddRange(gameObject.GetComponentsInChildren<TrashMakerPoint>());
            for (int i = 0; i < availableTrashPointList.Count; i++)
            {
                availableTrashPointList[i].transform.position = currentLevelMap.GetGroundPositon(availableTrashPointList[i].transform.position);
            }
        }
        else
        {
            TrashMakerPoint temPrefab = currentLevelMap.trashPointPrefab;
            for (int i = 0; i < temAllPoint.Count; i++)
            {
                TrashMakerPoint temPoint = null;
                // Grows the list with empty slots so index i exists, then fills empty slots from
                // the map's prefab; 5 cans and 3 points add two new points.
                if (availableTrashPointList.Count <= i)//如果list中数目不够
                {
                    availableTrashPointList.Add(null);
                }

                if (availableTrashPointList[i] == null)//为空的话就实例化
                {
                    temPoint = Instantiate(temPrefab);
                    temPoint.transform.parent = transform;
                    availableTrashPointList[i] = temPoint;
                }

                temPoint = availableTrashPointList[i];
                // Names get a four-digit suffix, so point 7 becomes the prefab name followed by
                // 0007.
                temPoint.name = temPrefab.name + i.ToString("D4");
                temAllPoint[i].transform.position = currentLevelMap.GetGroundPositon(temAllPoint[i].transform.position);
                temPoint.transform.position = temAllPoint[i].transform.position;
                temPoint.transform.rotation = temAllPoint[i].transform.rotation;
            }

            // Leftover points beyond the can count are destroyed before the list is tidied.
            for (int i = temAllPoint.Count; i < availableTrashPointList.Count; i++)
            {
                if (availableTrashPointList[i] != null)
                {
                    availableTrashPointList[i].gameObject.DestroyObject();
                }
            }
            ExtensityMethod.ClearNullItem(ref availableTrashPointList);
        }

    }
    [ContextMenu("InstantiateLevel")]
    public void InstantiateLevel()
    {
        List<TrashcanConnectInfo> temAllPoint = new List<TrashcanConnectInfo>();
        temAllPoint.AddRange(gameObject.GetComponentsInChildren<TrashcanConnectInfo>());
        // The prefab is fetched once with argument 1, so every preview uses the same can type.
        TrashcanConnectInfo temPrefab = trashcanLoader.GetRandomTrashcanPrefab(1);
        for (int i = 0; i < availableTrashPointList.Count; i++)
        {
            TrashcanConnectInfo temPoint = null;
            if (temAllPoint.Count <= i)
            {
                temPoint = Instantiate(temPrefab);
                temPoint.transform.parent = transform;
                temAllPoint.Add(temPoint);
            }
            temPoint = temAllPoint[i];
            temPoint.name = temPrefab.name + i.ToString("D4");
            temPoint.transform.position = availableTrashPointList[i].transform.position;
            temPoint.transform.rotation = availableTrashPointList[i].transform.rotation;
        }
        // Surplus preview cans beyond the point count are destroyed.
        for (int i = availableTrashPointList.Count; i < temAllPoint.Count; i++)
        {
            if (temAllPoint[i] != null)
            {
                temAllPoint[i].gameObject.DestroyObject();
            }
        }
    }
    [ContextMenu("ClearLevel")]

    public void ClearLevel()
    {
        List<TrashcanControl> temAllPoint = new List<TrashcanControl>();
        temAllPoint.AddRange(gameObject.GetComponentsInChildren<TrashcanControl>());
        ExtensityMethod.ClearListItemGameObject(ref temAllPoint);
    }
    public T Instantiate<T>(T targetPrefab) where T : UnityEngine.Object
    {
        T temNewCreatedObject = null;
        if (targetPrefab != null && temNewCreatedObject == null)
        {
            temNewCreatedObject = UnityEngine.Object.Instantiate(targetPrefab);
        }
        return temNewCreatedObject;
    }

    /// <summary>
    /// 寻找场景脚本下所有属性为areaParkingLot的物体
    /// </summary>
    public void GetChildTrashFactoryTargetParkArea()
    {
        trashFactoryTargetParkArea.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Contains("ParkArea"))
            {
                ParkArea temPoint = transform.GetChild(i).gameObject.GetComponent<ParkArea>();
                if (temPoint != null)
                {
                    trashFactoryTargetParkArea.Add(temPoint);
                }
            }
        }
    }
    /// <summary>
    /// 清空所有空的垃圾桶生成点
    /// </summary>
    public void ClearNullAvailableTrashPoint()
    {
        ExtensityMethod.ClearNullItem(ref availableTrashPointList);
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static TrashcanCreator LoadLevelTrashcanCreator(int level)
    {
        // Expects a resource at Level/Level plus the number, such as Level/Level3, with this
        // component on its root object; a missing resource ends in a null reference.
        return ((GameObject)Resources.Load("Level/Level" + level)).GetComponent<TrashcanCreator>();
    }
    /// <summary>
    /// 判定当前时间是否为白天
    /// </summary>
    /// <returns></returns>
    public bool GetIsDayTime()
    {
        // Day or night is read only from whether the map object's name contains Day.
        if (currentLevelMap.name.Contains("Day"))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 生成所有垃圾桶
    /// </summary>
    public void CreateAllTrashInOneTime()//垃圾桶疯狂生成
    {
        //生成垃圾桶数据
        trashCurrentExitWeight = 0;
        currentCreateWaveIndex = 0;
        currentShowWaveIndex = 0;
        int safeCount = 1000;
        // Loops until spawned weight reaches the target minus the starting leftover; target 100
        // and leftover 20 need 80 spawned. The counter stops it after about 1000 waves if points
        // or prefabs run out.
        while (trashCurrentExitWeight < currentLevelData.targetTrashWeight - currentLevelData.initLeftWeight)
        {
            CreateNextTrashcanCollection();
            safeCount--;
            if (safeCount < 0)
            {
                Debug.LogError("Death Loops : Not Enougth Available Trash Maker Points!");
                break;
            }
        }
    }
    /// <summary>
    /// 生成下一波垃圾桶数据
    /// </summary>
    public void CreateNextTrashcanCollection()
    {
        // Waves past the end of the per-wave weight list reuse its last entry; with weights 30 and
        // 50, waves 2, 3 and later use 50.
        int nowIndex = Mathf.Clamp(currentCreateWaveIndex, 0, currentLevelData.trashEachCreateWeight.Count - 1);
        // A wave's budget is its listed weight, capped by what is still needed: with 80 needed, 70
        // already spawned and 30 listed, the budget is 10.
        float temCollectionWeightRange = Mathf.Min(currentLevelData.targetTrashWeight - currentLevelData.initLeftWeight - trashCurrentExitWeight, currentLevelData.trashEachCreateWeight[nowIndex]);//采集权重数目 = 目标重量- 已投入
        int safeCount = 1000;
        TrashcanConnectInfo trashcanPrefab;
        int currentWaveTrashcanNumber = 0;
        // Cans are added until the budget reaches zero or below, so a can heavier than what is
        // left overshoots; a budget of 10 and a 15-weight can leave -5 and end the wave.
        while (temCollectionWeightRange > 0)
        {
            trashcanPrefab = trashcanLoader.GetRandomTrashcanPrefab(temCollectionWeightRange);
            if (trashcanPrefab == null)
            {
                Debug.LogError("Not Available TrashcanConectInfo Prefab");
                break;
            }
            TrashMakerPoint trashcanMakerPoint = RandomTargetAvailableTrashmakerPoint(availableTrashPointList);
            if (trashcanMakerPoint != null)
            {
                // Moving the point to the unavailable list stops later picks from reusing it; with
                // no free point left the loop only counts down the safety counter.
                unavailableTrashPointList.Add(trashcanMakerPoint);
                availableTrashPointList.Remove(trashcanMakerPoint);
                TrashcanConnectInfo temTrashcanConnectInfo = trashcanMakerPoint.SetTrashcanConnect(trashcanPrefab);
                temTrashcanConnectInfo.name = "Trashcan " + currentCreateWaveIndex.ToString() + "_" + currentWaveTrashcanNumber.ToString();
                // Spawned cans start hidden and disabled until their wave is shown.
                temTrashcanConnectInfo.Hide();
                temTrashcanConnectInfo.createdWaveCountIndex = currentCreateWaveIndex;
                temCollectionWeightRange -= temTrashcanConnectInfo.targetTranscan.trashWeight;
                trashCurrentExitWeight += temTrashcanConnectInfo.targetTranscan.trashWeight;
                unShowedTrashcanInfoList.Add(temTrashcanConnectInfo);
                currentWaveTrashcanNumber++;
            }
            safeCount--;
            if (safeCount < 0)
            {
                Debug.LogError("Death Loops : Not Enougth Available Trash Maker Points!");
                break;
            }
        }
        currentCreateWaveIndex++;
    }
    /// <summary>
    /// 传入可用TrashMakerPoint列表，随机弹出一个目标TrashMakerPoint
    /// </summary>
    /// <param name="sourceList"></param>
    /// <returns></returns>
    public TrashMakerPoint RandomTargetAvailableTrashmakerPoint(List<TrashMakerPoint> sourceList)
    {
        if (sourceList == null || sourceList.Count < 1)
        {
            return null;
        }
        else
        {
            // Draws from 0 to Count*100 - 1 and wraps it, so with 3 points the draws 0 to 299 map
            // to each index 100 times.
            return sourceList[UnityEngine.Random.Range(0, sourceList.Count * 100) % sourceList.Count];
        }
    }
    public void TrashcanCurrentTotalWeightChange(NotificationCenter.Notification note)
    {
        TrashcanControl temTrashcan = (TrashcanControl)note.sender;
        trashCurrentClearWeight += temTrashcan.trashWeight;
        // Each cleared can can trigger at most one further wave.
        if (CheckIfNeedCreateNextTrashCollection()) { ShowNextWaveTrashcanCollection(); }
    }
    /// <summary>
    /// 展示一波垃圾桶
    /// </summary>
    public void ShowTargetWaveTrashcanCollection(int targetWaveIndex = 0)
    {
        // Removing during the forward walk needs the i-- step so the entry that slides into slot i
        // is still checked.
        for (int i = 0; i < unShowedTrashcanInfoList.Count; i++)
        {
            if (unShowedTrashcanInfoList[i].createdWaveCountIndex == targetWaveIndex)
            {
                unShowedTrashcanInfoList[i].Show();
                trashCurrentShowWeight += unShowedTrashcanInfoList[i].targetTranscan.trashWeight;
                showedTrashcanInfo.Add(unShowedTrashcanInfoList[i]);
                unShowedTrashcanInfoList.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// 判定是否需要创建下一批次垃圾桶
    /// </summary>
    /// <returns></returns>
    public bool CheckIfNeedCreateNextTrashCollection()
    {
        bool needCreate = false;
        // With 60 shown, 45 cleared and a threshold of 20, the 15 outstanding is below 20, so the
        // next wave is shown.
        if (trashCurrentShowWeight - trashCurrentClearWeight < currentLevelData.nextCreateTrashCondition)
        {
            needCreate = true;
        }
        return needCreate;
    }
    [ContextMenu("ShowNextWaveTrashcanCollection")]
    public void ShowNextWaveTrashcanCollection()
    {
        // Advances the index even if no cans were created for that wave, in which case nothing is
        // shown.
        currentShowWaveIndex++;
        ShowTargetWaveTrashcanCollection(currentShowWaveIndex);
    }
}
