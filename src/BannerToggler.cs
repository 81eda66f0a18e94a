/*
 * Locks the banner through ZallalinSDK when this object is enabled and unlocks it when disabled,
 * each only if its flag is set. Both flags default to false, and the public methods can also be
 * wired to UI events.
 */
using UnityEngine;

public class BannerToggler : MonoBehaviour
{
    public bool autoLockBanner = false, autoUnLockBanner = false;

	// Use this for initialization
	void Start () {
	
	}
	
	public void OnEnable () {
	    if(autoLockBanner)
        {
            LockBanner();
        }
	}

    public void OnDisable()
    {
        if (autoUnLockBanner)
        {
            UnLockBanner();
        }
    }

    public void LockBanner()
    {
        LockBanner(this.gameObject);
    }

    public void UnLockBanner()
    {
        UnLockBanner(this.gameObject);
    }

    public void LockBanner(GameObject item)
    {
        ZallalinSDK.LockBanner(item);
    }

    public void UnLockBanner(GameObject item)
    {
        ZallalinSDK.UnLockBanner(item);
    }
}
