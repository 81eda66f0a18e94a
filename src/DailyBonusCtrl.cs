/*
 * Runs a daily reward window whose streak is saved in PlayerPrefs: "NowDay" holds the day of year
 * of the last claim, and "DailyBouns" holds the index of the last claimed reward. The window stays
 * hidden at zero scale for one second, then FreashData works out today's reward, marks the list
 * items and shows the window. IsGot lets other code check whether today's reward has already been
 * claimed.
 */
using UnityEngine;
using System;

public class DailyBonusCtrl : MonoBehaviour {
    public DayItem[] list;
    public GameObject closeButton;
    public int days = 5;
	// Use this for initialization
    void Start()
    {
        // Invoke fires later, so the scale set on the next line takes effect first and hides the
        // window for that second.
        Invoke("ShowWindow", 1);
        transform.localScale = Vector3.zero;
    }

    void ShowWindow()
    {
        FreashData();
        transform.localScale = Vector3.one;
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Only a new calendar day (by day of year) advances the streak; opening the window again on
    /// the same day just redraws the claimed items.
    /// </summary>
    void FreashData()
    {
        int dayIndex = PlayerPrefs.GetInt("DailyBouns", -1);
        int day = PlayerPrefs.GetInt("NowDay", 0);
        if (System.DateTime.Now.DayOfYear != day)
        {
            //连续五天奖品领完 重置
            if (dayIndex==days - 1)
            {
                dayIndex = -1;
                PlayerPrefs.SetInt("DailyBouns", -1);
            }

            //相隔一天
            if (System.DateTime.Now.AddDays(-1).DayOfYear == day)
            {

                PlayerPrefs.SetInt("NowDay", System.DateTime.Now.DayOfYear);
                dayIndex += 1;
                PlayerPrefs.SetInt("DailyBouns", dayIndex);
            }
            else
            {
                dayIndex = 0;
                PlayerPrefs.SetInt("DailyBouns", dayIndex);
                PlayerPrefs.SetInt("NowDay", System.DateTime.Now.DayOfYear);
                
            }

            for (int i = 0; i < list.Length; i++)
            {
                // Items before today's index are marked as claimed; today's item gets the
                // animation instead.
                if (i < dayIndex)
                {                    
                    list[i].SetToHasGet();
                }
            }
			list[dayIndex].ShowAnimate();
            closeButton.SetActive(false);
            // The close button stays hidden for one second while today's reward animates.
            Invoke("ShowCloseButton", 1);
        }
        else
        {
            for (int i = 0; i < list.Length; i++)
            {
                // On a repeat visit the same day, today's item is included, since it was claimed
                // earlier.
                if (i <= dayIndex)
                {
                    list[i].SetToHasGet();
                }
            }
        }
    }

    void ShowCloseButton()
    {
        closeButton.SetActive(true);
    }

    public static bool IsGot()
    {
        int day = PlayerPrefs.GetInt("NowDay", 0);
        // Returns true only when the saved claim day equals today's day of year.
        if (System.DateTime.Now.DayOfYear == day)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
