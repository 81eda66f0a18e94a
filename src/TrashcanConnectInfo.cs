/*
 * Tracks one spawned trash can against the trash truck each frame: it checks whether the can fits
 * the truck's remaining capacity, shows or hides its arrow and minimap marker to match, and runs a
 * park timer drawn as a progress ring while the truck stays close. When the timer fills it sets
 * itself as the truck's nowTrashcan and passes the truck's CollectionTrash to
 * BlackScreen.PlayBlack. The truck reference arrives by notification or, failing that, from the
 * game rule singleton. Show and Hide enable and disable the component, so Update runs only while
 * it is shown.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class TrashcanConnectInfo : MonoBehaviour
{
    /// <summary>
    /// 当前垃圾桶集合凭借的波数
    /// </summary>
    public int createdWaveCountIndex;
    /// <summary>
    /// 垃圾桶箭头
    /// </summary>
    public ConnectArrow trashcanConnectArrow;
    public MiniMapPoint trashcanMiniMapPoint;
    public TrashcanControl targetTranscan;
    public TrashmasterBehaviourControl trashmaster;
    /// <summary>
    /// Seconds the truck must stay within connect range before collection starts; currentTime
    /// counts up toward it and the ring shows the ratio.
    /// </summary>
    public float requireTime = 1f;
    public ParkInfo parkinfoCircle;
    public Vector3 distanceVector;
    public float currentTime;
    public float angleOffet;
    /// <summary>
    /// 启用垃圾桶采集
    /// </summary>
    public bool enableCollection = false;
    public Vector3 beforeTrashPos;
    public TrashcanAutoDrop TrashcanRigidbody;
    public bool isStay = false;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");   //get trashmaster
    }
    public void RecivedTrashmaster(NotificationCenter.Notification note)
    {
        trashmaster = (TrashmasterBehaviourControl)note.sender;
        Debug.Log("垃圾箱收到车厢:" + trashmaster.gameObject.name);
    }

    void Start()
    {
    }
    void Update()
    {
        if (targetTranscan.HasClear == false)
        {
            if (!trashmaster) trashmaster = CarParkGameRule.single.trashmaster;

            //垃圾车与垃圾桶距离更新
            distanceVector = trashmaster.connectedTrashcanParentTransform.position - targetTranscan.transform.position;
            // Height is dropped so only ground distance counts; a can 3 units lower than a truck 4
            // units away horizontally still measures 4.
            distanceVector.y = 0;

            enableCollection = true;
            // Collection is allowed only if the can's weight fits: with capacity 100 and 95
            // already loaded, a 10-weight can gives 105, which disables collection and hides the
            // arrow.
            if (targetTranscan.trashWeight + trashmaster.currentMissionInfo.trashmasterCurrentTrashWeightValue > trashmaster.currentMissionInfo.trashmasterFullCapacityValue)
            {
                enableCollection = false;
            }
            ToggleTrashcanConnectArrow(enableCollection);

            //垃圾车靠近垃圾桶
            if (distanceVector.magnitude < trashmaster.proximateTrashcanOffset)
            {
                // Claiming proximity only when it changes posts the not-enough-space notice once
                // per approach rather than every frame.
                if (trashmaster.currentProximateTrashcan != targetTranscan)
                {
                    trashmaster.currentProximateTrashcan = targetTranscan;
                    //容量满时发出信号
                    if (targetTranscan.trashWeight + trashmaster.currentMissionInfo.trashmasterCurrentTrashWeightValue > trashmaster.currentMissionInfo.trashmasterFullCapacityValue)
                    {
                        NotificationCenter.DefaultCenter.PostNotification(this, "NotEnoughSpaceToColloceNextTrashcan");
                    }
                }
            }
            else if (trashmaster.currentProximateTrashcan == targetTranscan)
            {
                // The truck's proximity slot is released only if this can holds it, so a claim
                // made by another nearby can is kept.
                trashmaster.currentProximateTrashcan = null;
            }

            if (enableCollection)
            {
                //垃圾车靠过来  且  停留时间满足要求
                if (distanceVector.magnitude < trashmaster.maxTrashcanConnectOffset && isStay == true && CarParkGameRule.single.GetNowCarFullCapacity() == false)
                {
                    currentTime += Time.deltaTime;
                    if (parkinfoCircle == null)
                    {
                        parkinfoCircle = ((GameObject)Instantiate(Resources.Load("ParkInfo"))).GetComponent<ParkInfo>();
                        parkinfoCircle.SetType(1);
                    }

                    parkinfoCircle.SetBar(currentTime / requireTime);//显示圆环
                    if (currentTime >= requireTime)
                    {
                        // isStay is cleared and the collider turned off first, so the timer
                        // condition fails on later frames and collection is not started twice.
                        isStay = false;
                        TrashcanRigidbody.collider.SetActive(false);
                        beforeTrashPos = targetTranscan.transform.position;
                        BlackScreen.PlayBlack(trashmaster.carTarget.CollectionTrash, 1f);
                        CarParkGameRule.single.trashmaster.nowTrashcan = this;
                    }
                }
                else
                {
                    // Leaving range, losing isStay or a full truck resets the timer, so the stay
                    // time must be continuous.
                    currentTime = 0;
                    if (parkinfoCircle != null)
                    {
                        parkinfoCircle.SetBar(0);//显示圆环
                        if (distanceVector.magnitude >= trashmaster.hideTranshcanInfoDistance || isStay == false)
                        {
                            parkinfoCircle.Hide();
                        }
                    }
                }
            }
        }
        else
        {
            if (parkinfoCircle != null)
            {
                if (targetTranscan.HasClear == false)
                {
                    parkinfoCircle.Hide();
                }
                else
                {
                    Destroy(parkinfoCircle.gameObject);//显示圆环
                }
            }

        }
    }
    public void Show()
    {
        if (targetTranscan.HasClear) return;
        ToggleTrashcanConnectArrow(true);
        trashcanMiniMapPoint.enabled = true;
        this.enabled = true;
    }
    void ToggleTrashcanConnectArrow(bool showFlag)
    {
        if (trashcanConnectArrow.gameObject.activeSelf != showFlag) trashcanConnectArrow.gameObject.SetActive(showFlag);
        if (trashcanMiniMapPoint.enabled != showFlag) trashcanMiniMapPoint.enabled = (showFlag);
    }
    /// <summary>
    /// Also destroys the progress ring; the creator calls this on every can it spawns, and HasClear
    /// calls it when a can is cleared.
    /// </summary>
    public void Hide()
    {
        ToggleTrashcanConnectArrow(false);
        trashcanMiniMapPoint.enabled = false;
        this.enabled = false;
        if (parkinfoCircle != null)
        {
            Destroy(parkinfoCircle.gameObject);
        }
    }
}
