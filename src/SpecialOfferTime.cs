/*
 * Switches the offer between a hidden and a shown state using a PlayerPrefs flag. At 0 the offer
 * is hidden and counts down to the cached _lastRemainTime; at 1 it is shown and counts down to the
 * stored futureTime_30min deadline. When the hidden countdown ends, both deadlines are rewritten
 * from the current time, and when the shown one ends the flag returns to 0. Visibility is set by
 * scaling this object to zero or one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Alternates a hidden wait of waitTime seconds with a visible offer of showTime seconds (3600 and
/// 1800 by default). Times are local seconds counted from DateTime.MinValue, so they run on across
/// the new year. They are kept in PlayerPrefs, so the cycle continues across launches.
/// </summary>
public class SpecialOfferTime : MonoBehaviour {

	 double _lastRemainTime;
     double futureTime_24Hour;
    public Text remainTime;
    public Text remainTime2;
    public Text remainShowTime;
    public float waitTime = 60 * 60;
    public float showTime = 30 * 60;

    string lastRemainTime = "lastRemainTime";
    string futureTime_30min = "futureTime_30min";
    string SpecialOfferShowFlag = "SpecialOfferShowFlag";
    // Use this for initialization
    void Start () {
        hideSpecialOffer();
        // First launch only: the shown deadline written here is replaced when the wait first ends,
        // before it is ever read.
        if (PlayerPrefs.GetInt("fristStart_SpecialOffer",0)==0)
        {
            PlayerPrefs.SetInt("fristStart_SpecialOffer",1);
            PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
            PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + waitTime).ToString());
            PlayerPrefs.SetString(futureTime_30min,((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
        }
        _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
    }
	
	// Update is called once per frame
	void Update () {

        if (CanUpdateTime())
        {
            hideSpecialOffer();
            float _remainTime = (float)(_lastRemainTime - (DateTime.Now - DateTime.MinValue).TotalSeconds);
            if(remainShowTime != null)
                SetTime(remainShowTime, _remainTime);

            if (_remainTime <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 1);
                // Example: with 3600 and 1800 and expiry at T, the offer shows until T + 1800 and
                // the next wait ends at T + 5400, a full waitTime after hiding.
                PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString());
                _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
                PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
            }

        }
        else
        {
            showSpecialOffer();
            // Reread from PlayerPrefs each frame rather than cached.
            float _futureTime_30min = (float)(double.Parse(PlayerPrefs.GetString(futureTime_30min)) - (DateTime.Now - DateTime.MinValue).TotalSeconds);
            SetTime(remainTime, _futureTime_30min);
            SetTime(remainTime2, _futureTime_30min);
            if (_futureTime_30min <= 0)
            {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
                hideSpecialOffer();
            }

        }
    }

    public void OnShow()
    {
        UITween.ShowTween("SpecialPanel");
    }
    public void OnClose()
    {
        UITween.HideTween("SpecialPanel");
    }

    public bool CanUpdateTime()
    {
        // A missing key reads as 0, which is the hidden state.
        if (PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1)
            return false;
        else
            return true;
    }

    public void showSpecialOffer()
    {
        if (transform.localScale != Vector3.one)
        {
            transform.localScale = Vector3.one;
        }
    }

    public void hideSpecialOffer()
    {
        // Only a change to zero calls OnClose, so the hide tween plays once rather than every
        // frame.
        if (transform.localScale != Vector3.zero)
        {
            transform.localScale = Vector3.zero;
            OnClose();
        }   
    }


    public void SetTime(Text text, float time)
    {
        // Under an hour this shows minutes and seconds, e.g. 125 s as 02:05; otherwise it shows
        // hours, minutes and seconds, e.g. 5400 s as 01:30:00. Hours excludes whole days, so 90000
        // s shows 01:00:00.
        if(time< 60 * 60)
        {
            int tMin = (int)(time / 60);
            int tSec = (int)(time - tMin*60);
            text.text = tMin.ToString("00")+":"+tSec.ToString("00");
        }
        else
        {
            TimeSpan t = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}",   t.Hours, t.Minutes, t.Seconds );
            
        }
      
    }
}
