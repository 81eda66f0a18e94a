/*
 * At Start, fills this image with the share of collected stars against the unlock threshold and
 * shows the "StarFull" tween once the threshold is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetStarSchedule : MonoBehaviour {

    Image judu;
	// Use this for initialization
	void Start () {
        judu = GetComponent<Image>();
        // The float cast avoids integer division; e.g. 15 of 30 stars gives 0.5 rather than 0.
        judu.fillAmount = (float)ModeInfo.GetSington().NowStarNumber()/ Main.Sington().GetUserData().unlockStarsNumber;

        if (ModeInfo.GetSington().NowStarNumber() >= Main.Sington().GetUserData().unlockStarsNumber)
        {
            UITween.ShowTween("StarFull");
        }
    }
	
}
