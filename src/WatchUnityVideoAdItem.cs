/*
 * Debug panel for rewarded Unity video ads. Every frame it writes both ad-readiness flags into
 * optional Text fields. A click requests a rewarded video with this component as receiver, and the
 * OnUnityVideoAdCompleted override reports completion.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WatchUnityVideoAdItem : ZallalinComponent
{
    public Text testInfoText;
    public Text defaultVideoReadyInfo;
    public Text rewardVideoReadyInfo;
    void Update()
    {
        if (defaultVideoReadyInfo != null)
        {
            defaultVideoReadyInfo.text = "IsDefaultUnityVideoAdReady : " + ZallalinSDK.Instance().IsDefaultUnityVideoAdReady();
        }
        if (rewardVideoReadyInfo != null)
        {
            rewardVideoReadyInfo.text = "IsRewardUnityVideoAdReady : " + ZallalinSDK.Instance().IsRewardUnityVideoAdReady();
        }
    }
    public void OnClickWatchVideo()
    {
        string msg = this.gameObject.name + "-> OnClickWatchVideo";
        if (testInfoText != null)
        {
            // Appends instead of replacing, so the text keeps a running log of clicks and
            // completions.
            testInfoText.text+="\n"+ msg;
        }
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
    }

    public override void OnUnityVideoAdCompleted()
    {
        string msg = this.gameObject.name + "-> OnUnityVideoAdCompleted";
        if (testInfoText != null)
        {
            testInfoText.text+="\n"+ msg;
        }
        Debug.Log(msg);
    }
}
