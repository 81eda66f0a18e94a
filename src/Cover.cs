/*
 * Runs the title screen. On start it matches the sound and music toggles to the stored volumes,
 * caps the screen width at 1280, shows the free-mode lock state and star counts, and resets the
 * stored free-mode flag to 0. On the first press of play or pro mode, the help scene opens and
 * "FristTime" is set so later presses skip it. Free mode is entered only once it is unlocked;
 * otherwise its purchase panel opens. A successful purchase, handled in the BuySucceeded override,
 * stores the unlock and refreshes the lock images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : ZallalinComponent
{
    public Text[] DestStar;

    public Text[] NowStar;

    public ImageSlot[] starStateSlot;

    public Text freeModeFriceText;

    public GameObject LockFreemodeImage;

    public GameObject nomalFreemodeImage;

    public Toggle music;

    public Toggle sound;

    private bool isSettingOpen;

    public string freeModePrice = "$3.99";

    public string freeModeKey = "FreeModeKey_6";

    private void Awake()
    {
        ModeInfo.GetSington().GameStartSet();
    }

    public void CheckFreeModeIsUnlock()
    {
        // Exactly one of the two images is shown, and either one may be left unassigned.
        if (!ModeInfo.GetSington().UnlockFreeMode()){
            if (LockFreemodeImage != null){
                LockFreemodeImage.SetActive(true);
            }

            if (nomalFreemodeImage != null){
                nomalFreemodeImage.SetActive(false);
            }
        }else {
            if (LockFreemodeImage != null){
                LockFreemodeImage.SetActive(false);
            }

            if (nomalFreemodeImage != null){
                nomalFreemodeImage.SetActive(true);
            }
        }
    }

    private void Start()
    {
        Main.Sington();
        UITween.ShowTween("Cover");

        // These checks only switch toggles off; zero is the value OnSound and OnMusic write when a
        // toggle is switched off.
        if (PersistentAudioSettings.MixerVolume == 0f){
            sound.isOn = false;
        }

        if (PersistentAudioSettings.MusicVolume == 0f) {
            music.isOn = false;
        }

        if (Screen.width > 1280){
            // Keeps the aspect ratio: for 1920x1080 the new height is 1280 / 1920 * 1080 = 720, in
            // full screen.
            Screen.SetResolution(1280, (int)(1280f / Screen.width * Screen.height), true);
        }

        CheckFreeModeIsUnlock();
        FreshStarNumber();

        // Coming back to the title screen always leaves normal mode selected until OnFreeMode sets
        // the flag again.
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        Debug.Log("当前自由模式状态:" + PlayerPrefs.GetInt(ModeInfo.GetSington().IsFreeMode));
    }

    /// <summary>
    /// Volume is all or nothing: on maps to 1 and off maps to 0, for both sound and music.
    /// </summary>
    public void OnSound(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MixerVolume = 1f;
            return;
        }
        PersistentAudioSettings.MixerVolume = 0f;
    }

    public void OnMusic(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1f;
            return;
        }
        PersistentAudioSettings.MusicVolume = 0f;
    }

    /// <summary>
    /// isSettingOpen records which tween ran last; OnCloseSetting clears it so the next press opens
    /// the panel again.
    /// </summary>
    public void OnSetting()
    {
         if (!isSettingOpen) {
             isSettingOpen = true;
             UITween.ShowTween("Setting");
         }else {
             isSettingOpen = false;
             UITween.HideTween("Setting");
         }
    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2);
    }

    public void OnPlayer()
    {
        if (PlayerPrefs.GetInt("FristTime", 0) == 0)
        {
            ChangeScene.StartChange("Help", 2);
            PlayerPrefs.SetInt("FristTime", 1);
            return;
        }
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnProMode()
    {
        if (PlayerPrefs.GetInt("FristTime", 0) == 0)
        {
            ChangeScene.StartChange("Help", 2);
            PlayerPrefs.SetInt("FristTime", 1);
            // Both branches clear the free-mode flag; only the first-time branch also marks help
            // as seen.
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        }
        else
        {
            ChangeScene.StartChange("LevelSelect", 2);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        }
    }

    /// <summary>
    /// 自由模式按钮点击
    /// </summary>
    public void OnFreeMode()
    {
        if (!ModeInfo.GetSington().UnlockFreeMode()){
            UITween.ShowTween("FreeModePanel");
        }
        else {
            Loading.LoadScene("Garage", "Loading");
            // Both flags are written after the load starts, and HaveEnteredFreeMode is set to 1 on
            // every entry.
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 1);
        }
    }

    /// <summary>
    /// 隐藏自由模式购买窗口
    /// </summary>
    public void HideFreePanel()
    {
        UITween.HideTween("FreeModePanel");
    }

    /// <summary>
    /// 显示星星数量
    /// </summary>
    [ContextMenu("FreshStarNumber")]
    public void FreshStarNumber()
    {
        for (int i = 0; i < DestStar.Length; i++)
        {
            DestStar[i].text = ("/" + Main.Sington().GetUserData().unlockStarsNumber.ToString());
        }

        for (int i = 0; i < NowStar.Length; i++)
        {
            NowStar[i].text = ModeInfo.GetSington().NowStarNumber().ToString();
        }

        int unlockStarsNumber = Main.Sington().GetUserData().unlockStarsNumber;
        int haveGetStarsNumber = ModeInfo.GetSington().NowStarNumber();

        for (int i = 0; i < starStateSlot.Length; i++)
        {
            starStateSlot[i].Init(unlockStarsNumber, unlockStarsNumber);
            starStateSlot[i].FreshInfo(haveGetStarsNumber);
        }

        freeModeFriceText.text = freeModePrice;

    }

    /// <summary>
    /// 充值按钮
    /// </summary>
    public void OnRealMoneyBuy()
    {
        Debug.Log("点击购买");
        // Passes this component along with the product key; BuySucceeded below handles the success
        // case.
        ZallalinSDK.Instance().BillItem(this, freeModeKey);
    }

    public override void BuySucceeded()
    {
        Debug.Log("购买成功");
        // Stores the unlock flag first, then closes the purchase panel and re-evaluates the lock
        // images.
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        HideFreePanel();
        CheckFreeModeIsUnlock();
    }

}
