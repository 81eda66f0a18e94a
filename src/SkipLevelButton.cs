/*
 * Lets the player skip the current level with a rewarded ad: the button is scaled to zero while no
 * ad is ready, and a finished ad unlocks and advances the level, then reloads the scene.
 */
using UnityEngine;

public class SkipLevelButton : ZallalinComponent 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ZallalinSDK.Instance().IsRewardUnityVideoAdReady())
		{
			transform.localScale = Vector3.one;
		}
		else
		{			
			transform.localScale = Vector3.zero;
		}
	}

	public void OnClick ()
	{
		ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
	}

	public override void OnUnityVideoAdCompleted ()
	{
		// Unlock first, because nowlevel + 1 is the level being skipped to.
		Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
		Main.Sington().GetUserData().nowlevel ++;
		
		MasterAudio.StopEverything ();
		TimeManager.scale = 1;
		Loading.LoadScene(Application.loadedLevelName, "Loading");
	}
}
