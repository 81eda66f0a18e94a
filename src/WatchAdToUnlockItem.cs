/*
 * A popup offering to unlock an item either by buying or by watching a rewarded ad. AddInfo builds
 * it from the Resources prefab under FWindow. It also records a target object and method names.
 * OnBuy, or a completed ad, sends the matching message to that target and destroys the popup.
 * Update swaps the ad button sprite to match ad readiness.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WatchAdToUnlockItem : ZallalinComponent 
{
	/// <summary>
	/// The single popup now open, so AddInfo can replace it.
	/// </summary>
	private static WatchAdToUnlockItem sington;

	public Text info;
	public Transform body;

	public GameObject messTarget;
	public string buyFunction;
	public string watchadFunction;

	public Text itembuyText;

	public Image buttonimage;

	public Sprite noad;
	public Sprite havead;

	public void OnBuy()
	{
		messTarget.SendMessage(buyFunction);
		Destroy(gameObject);
	}

	void Update()
	{
		if (ZallalinSDK.Instance().IsRewardUnityVideoAdReady())
		{
			buttonimage.sprite = havead;
		}
		else
		{
			buttonimage.sprite = noad;
		}
	}

	public void OnWatchAd()
	{
		// An empty watchadFunction turns the ad button off; if no ad is ready, a notice is shown
		// instead.
		if(watchadFunction != string.Empty)
		{
			if (ZallalinSDK.Instance().IsRewardUnityVideoAdReady())
			{
				ZallalinSDK.Instance().WatchRewardUnityVideoAd(this);
			}
			else
			{
				InfoWindowsCtrl.AddInfo (gameObject,"No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.",string.Empty,true,string.Empty,false,0f,0f);
			}
		}
	}

	public override void OnUnityVideoAdCompleted ()
	{
		messTarget.SendMessage(watchadFunction);
		Destroy(gameObject);
	}

	public void Close()
	{
		Destroy(gameObject);
	}
		
	
	
	public static void AddInfo(GameObject target, string info,string itemtext ="",string buyFunction = "",string watchadFunction = "")
	{
		if(sington != null)
		{
			// Only one popup exists at a time: any earlier one is destroyed before the new one is
			// made.
			Destroy(sington.gameObject);
		}
		
		sington = ((GameObject)Instantiate (Resources.Load("WatchAdToUnlockItem"))).GetComponent<WatchAdToUnlockItem> ();
		sington.transform.parent = GameObject.Find("FWindow").transform;
		sington.transform.localScale = Vector3.one;
		sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		sington.info.text = info;
		sington.itembuyText.text = itemtext;
		sington.messTarget = target;
		sington.buyFunction = buyFunction;
		sington.watchadFunction = watchadFunction;
	}
}
