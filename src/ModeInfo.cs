/*
 * Keeps free-mode flags and the last car pose in PlayerPrefs, using the string fields as keys,
 * behind a lazily created singleton that survives scene loads. Start seeds the three flags to 0
 * only while the "FristTime_Set" marker is unset. The star total comes from Main's data for levels
 * 1 to 40, and free mode stays unlocked once that total has reached the user's unlockStarsNumber.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour {

    static ModeInfo sington;
    public string IsFreeMode = "IsFreeMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public string carPosition_X="carPosition_X";
    public string carPosition_Y = "carPosition_Y";
    public string carPosition_Z = "carPosition_Z";
    public string carAngle_X = "carAngle_X";
    public string carAngle_Y = "carAngle_Y";
    public string carAngle_Z = "carAngle_Z";

    /// <summary>
    /// Only the first call creates the object; a ModeInfo placed in a scene does not assign
    /// sington, so this still builds its own.
    /// </summary>
    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            GameObject tempObj = new GameObject();
            tempObj.name = "ModeInfoSington";
            DontDestroyOnLoad(tempObj);
            sington = tempObj.AddComponent<ModeInfo>();
        }
        return sington;
    }
    /// <summary>
    /// Six separate float keys; oldCarPosition and oldCarAngle read back 0 for any key never
    /// written.
    /// </summary>
    public void StoreCarPosition(Vector3 position,Vector3 angle) {
        PlayerPrefs.SetFloat(carPosition_X, position.x);
        PlayerPrefs.SetFloat(carPosition_Y, position.y);
        PlayerPrefs.SetFloat(carPosition_Z, position.z);
        PlayerPrefs.SetFloat(carAngle_X, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z, angle.z);
    }

    public Vector3 oldCarPosition() {
        return new Vector3(PlayerPrefs.GetFloat(carPosition_X) ,PlayerPrefs.GetFloat(carPosition_Y) , PlayerPrefs.GetFloat(carPosition_Z) );
    }

    public Vector3 oldCarAngle() {
        return new Vector3(PlayerPrefs.GetFloat(carAngle_X), PlayerPrefs.GetFloat(carAngle_Y), PlayerPrefs.GetFloat(carAngle_Z));
    }

    // Use this for initialization
    void Start () {
        GameStartSet();
    }

    //游戏开启时的数据设置
    public void GameStartSet()
    {
        //游戏第一次开启时进行数据设置
        if (PlayerPrefs.GetInt("FristTime_Set",0)==0)
        {
            PlayerPrefs.SetInt(IsFreeMode, 0);
            PlayerPrefs.SetInt(FreeModeIsUnLock, 0);
            PlayerPrefs.SetInt(HaveEnteredFreeMode, 0);
            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }
    //是否是自由模式
    public bool IsInFreeMode()
    {
        // A missing key reads as 0, so free mode is off until the value 1 is stored.
        if (PlayerPrefs.GetInt(IsFreeMode) == 1)
        {
            return true;
        }
        return false;
    }
    //是否能解锁自由模式
    public bool UnlockFreeMode()
    {
        // Stars are checked first and set the flag, and the stored flag then keeps this true even
        // if the star count or threshold later changes; e.g. 30 stars against 25 stores 1.
        if (NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber)
        {
            PlayerPrefs.SetInt(FreeModeIsUnLock, 1);
            return true;
        }
        if (PlayerPrefs.GetInt(FreeModeIsUnLock) == 1)
        {
            return true;
        }
        return false;
    }

    //获取当前拥有的游戏星星数
    public int NowStarNumber()
    {
        int NowStar = 0;
        // GetNowLevelData is called with i + 1, so levels 1 to 40 are summed.
        for (int i = 0; i < 40; i++)
        {
            NowStar += Main.Sington().GetNowLevelData(i + 1).nowStars;
        }
        return NowStar;
    }
}
