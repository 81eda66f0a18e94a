/*
 * Decides when a vehicle has parked in this area. The center trigger must hold a ParkCube and all
 * four side triggers must be empty, horizontal speed must be under 0.1, and, unless inverse
 * parking is allowed, the heading must be within 90 degrees. While those hold and the trashmaster
 * carries trash, time adds up and drives a ParkInfo bar. Reaching completeTime hides the area
 * marker for 5 seconds, sends ParkOK and posts the completion notification. The trashmaster comes
 * from a "RecivedTrashmaster" notification, or from CarParkGameRule.single if none came.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 停车区域
/// </summary>
public class ParkArea : MonoBehaviour
{
    /// <summary>
    /// 旁边的触发区域
    /// </summary>
    public ParkTriger[] Sides;
    /// <summary>
    /// 中心的触发区域
    /// </summary>
    public ParkTriger center;
    public GameObject parkareashow;
    /// <summary>
    /// 车头和当前停车区域的停车角度
    /// </summary>
    public float angle;

    /// <summary>
    /// 记时
    /// </summary>
    public float time;

    /// <summary>
    /// 进度
    /// </summary>
    public float progress;

    public bool succeed;

    public bool hasShowWarning;

    private float targetSpeed;

    public ParkInfo bar;

    public bool supportInverseParking = true;

    public TrashmasterBehaviourControl trashmasterTarget;

    /// <summary>
    /// 停车完成持续时间秒数
    /// </summary>
    public float completeTime = 2f;
    /// <summary>
    /// 停车完成发送消息
    /// </summary>
    public string ParkCompleteSendMessge = "ParkComplete";

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
    }

    public void RecivedTrashmaster(NotificationCenter.Notification note)
    {
        trashmasterTarget = (TrashmasterBehaviourControl)note.sender;
    }
	void Start ()
	{
	    NotificationCenter.DefaultCenter.PostNotification(this, "RecivedParkingArea");

	}
	
	void Update ()
	{
	    if (succeed)
	    {
	        // After success, nothing is checked until every trigger is empty again. Only then is
	        // succeed cleared, so the vehicle must leave before it can park here again.
	        bool allEmpty = true;
            for (int i = 0; i < Sides.Length; i++)
	        {
	            if (Sides[i].hitCount > 0)
	            {
	                allEmpty = false;
	            }
	        }
	        if (center.hitCount > 0)
	        {
	            allEmpty = false;
	        }

	        if (allEmpty)
	        {
	            succeed = false;
	        }


	   

	        return;
	    }
        if (center.hitCount > 0 && !succeed)
		{
		    // Speed is taken from the Rigidbody on the root of the most recent ParkCube in the
		    // center.
		    Vector3 targetSpeedV3 =
		        center.target.root.GetComponent<Rigidbody>().velocity;

            if(!supportInverseParking)
            {
		        angle = Vector3.Angle(center.target.forward, transform.forward);
            }
            else
            {
                // An angle of 0 always passes the under-90 test, so either heading counts.
                angle = 0;
            }

		    // The vertical part is dropped, so only horizontal motion counts toward the 0.1 limit.
		    targetSpeedV3.y = 0;
		    targetSpeed = targetSpeedV3.magnitude;

            // Sides is read at indexes 0 to 3, so it needs at least four entries.
            if (Sides[0].hitCount == 0 && 
                Sides[1].hitCount == 0 && 
                Sides[2].hitCount == 0 &&
                Sides[3].hitCount == 0 && 
                center.hitCount > 0 && 
				targetSpeed < 0.1f &&
				angle < 90f
                )
            {
                if (!trashmasterTarget)
                {
                    trashmasterTarget = CarParkGameRule.single.trashmaster;
                }
                if (
                    trashmasterTarget.currentMissionInfo.
                    trashmasterCurrentTrashWeightValue > 0
                    )
                {
                    if (!bar)
                    {
                        bar =
                            ((GameObject)Instantiate(Resources.Load("ParkInfo")))
                            .GetComponent<ParkInfo>();
                    }

                    // Time adds up frame by frame. At 60 fps, a completeTime of 2 takes about 120
                    // frames.
                    time += Time.deltaTime;
                    if (time >= completeTime) //2秒
                    {
                        parkareashow.SetActive(false);
                        Invoke("ResetShow", 5);
                        // Clamped so progress becomes exactly 1.
                        time = completeTime;
                        succeed = true;
                        Hashtable table = new Hashtable();
                        table.Add("fuck", gameObject);
                        if (bar)
                        {
                            // Destroy takes effect at the end of the frame, so the SetBar call
                            // below still reaches this bar.
                            Destroy(bar.gameObject);
                        }
                        gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);

                        NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
                    }

                    // Progress is computed further down, so the bar shows the value from the
                    // previous frame.
                    bar.SetBar(progress);
                }
                else if (!hasShowWarning)
                {
                    // The empty-trash warning is posted once. It can be posted again only after
                    // the conditions fail and reset the flag.
                    hasShowWarning = true;
                    NotificationCenter.DefaultCenter.PostNotification(this, "TrashmasterEmptyWarning");
                }
            }
            else
            {
                // Time above 0 means a count was under way, so the hide notice goes out only when
                // a count is broken off.
                if (time > 0)
                {
                    NotificationCenter.DefaultCenter.PostNotification(
                 this, "HideClearTrashButton");
                }
                time = 0;

                if(hasShowWarning)
                {
                    hasShowWarning = false;
                }

            }
            // For example, a time of 1 with a completeTime of 2 gives a progress of 0.5.
            progress = time/completeTime;
        }
		else
		{
            // With no ParkCube in the center, any bar is removed.
            if (bar)
		    {
                Destroy(bar.gameObject);
            }
        }
	}
    private void ResetShow()
    {
        parkareashow.SetActive(true);
    }
  
}
