/*
 * Hides this object in free mode, when the user's level is 40 or above, or when the level after
 * the current one is already unlocked; e.g. level 12 with level 13 locked leaves it as it was.
 * CheckShow can only hide the object, never show it again.
 */
using UnityEngine;

public class NextLevelIsUnlock : MonoBehaviour {

	// Use this for initialization
	void Start () {
        CheckShow();
    }

    public void CheckShow()
    {
        //自由模式
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            gameObject.SetActive(false);
        }

        if (Main.Sington().GetUserData().nowlevel < 40)
        {
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlcok)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
