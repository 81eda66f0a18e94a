/*
 * Drives the in-game HUD and result panels of a parking level. Every frame it writes the game
 * rule's elapsed time as mm:ss and the player car's speed as whole KM/H. It shows the pause, win
 * and fail panels through named UITween animations. Which control-scheme panel is visible comes
 * from the stored "CtrlType" preference, and it is refreshed again whenever a "FreshCtrlType"
 * notification arrives. Button handlers pass pause and camera requests on to the game rule.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour
{
    public MiniMap gameMap;
    public CarParkGameRule gameRule;
    public Text gameTimeText;

    public Text bestTime;

    public Text carSpeedText;

    public Text infoText;

    public GameObject pause;

    public GameObject win;

    public GameObject fail;

    public Text starBonue;

    public Text timeBonus;

    public Text totalBonus;

    public Text starInfo;

    public Text starInfoPrice;

    public Text timeInfo;

    public Text timeInfoPrice;

    public GameObject blackmask;

    public Button clearTrashButton;

    public GameObject[] ctrls;

    private void Start()
    {
        Destroy(blackmask, 0.5f);
        FreashCtrl();
        ToggleClearTrashToggle(false);
        // The registered name matches the FreshCtrlType method below, which handles the
        // notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCtrlType");
    }

    public void OnPauseButtonClick()
    {
        gameRule.ShowPause();
    }

    public void CameraNextChange()
    {
        gameRule.CameraNextChange();
    }

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
        // Cancels a hide that ClosePause may still have pending, so reopening within a second is
        // not undone by that delayed deactivation.
        DG.Tweening.DOTween.Kill("ClosePause");
    }

    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        // Deactivation waits one second; the true flag makes the delay ignore Time.timeScale, so
        // it still fires while time is stopped, and the id lets OpenPause cancel it.
        DOVirtual.DelayedCall(1f, delegate { pause.SetActive(false); }, true).SetId("ClosePause");
    }

    public void OpenFail()
    {
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
        fail.SetActive(true);
        UITween.ShowTween("Fail");
    }

    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }
        // Out-of-range stored values are clamped: a CtrlType of 5 with three controls shows index
        // 2.
        ctrls[Mathf.Clamp(PlayerPrefs.GetInt("CtrlType", 0), 0, ctrls.Length - 1)].SetActive(true);
    }

    public void FreshCtrlType(NotificationCenter.Notification note)
    {
        FreashCtrl();
    }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string starsinfoBPrice, string timeinfoB, string timeInfoBPrice)
    {
        starBonue.text = string.Empty + starB;
        timeBonus.text = string.Empty + timeB;
        // The total shown is the plain sum of both bonuses, for example 300 and 120 give 420.
        totalBonus.text = string.Empty + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
        starInfoPrice.text = starsinfoBPrice;
        timeInfoPrice.text = timeInfoBPrice;
    }

    private void Update()
    {
        FreashTime();
        FreashSpeed();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }

    private void FreashSpeed()
    {
        carSpeedText.text = (int)gameRule.userCar.speed + "KM/H";
    }

    private void FreashTime()
    {
        // Example: a time of 125.7 gives 2 minutes and 5 seconds, shown as 02:05; fractions of a
        // second are dropped.
        int minutes = (int)(gameRule.time / 60f);
        int seconds = (int)(gameRule.time - (minutes * 60));
        gameTimeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    /// <summary>
    /// Returns false and changes nothing when no clear-trash button is assigned.
    /// </summary>
    public bool ToggleClearTrashToggle(bool showFlag)
    {
        if (clearTrashButton == null) {
            return false;
        }
        clearTrashButton.gameObject.SetActive(showFlag);
        return true;
    }

    /// <summary>
    /// Same truncating mm:ss formatting as FreashTime, for any given number of seconds.
    /// </summary>
    public string GetTimeString(float mtime)
    {
        int minutes = (int)(mtime / 60f);
        int seconds = (int)(mtime - (minutes * 60));
        return minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
