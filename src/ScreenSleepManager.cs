/*
 * Keeps one instance alive across scene loads. That instance holds the screen awake while the
 * application is focused and unpaused, and hands sleep back to the system setting on pause, focus
 * loss or quit; each of the two directions is gated by its own serialized flag.
 */
using UnityEngine;
using ExtensityMethodLibrary;
using DG.Tweening;

public class ScreenSleepManager : MonoBehaviour {

    static ScreenSleepManager _instance = null;
    [SerializeField]private bool disableScreenSleepWhenFocuson = true;
    [SerializeField]private bool enableScreenSlepWhenQuit = true;



    private void Reset()
    {
        // Names the object after its type when the component is added or reset in the editor.
        gameObject.name = typeof(ScreenSleepManager).ToString();
    }

    // Use this for initialization
	void Start () {
        // A later copy destroys its whole GameObject, so only the first instance started survives
        // scene changes.
        if (_instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(this.gameObject);
        
	}
	
    void OnApplicationPause(bool pauseStatus)
    {
        // A pauseStatus of false means the application is resuming, so the screen is kept awake
        // again.
        if(!pauseStatus)
        {
            SetScreenNeverSleep();
        }else{
            SetScreenSleepWithSystemSetting();
        }
        Debug.Log("OnApplicationPause : "+pauseStatus+ " Sleep Time Out "+Screen.sleepTimeout);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if(focusStatus)
        {
            SetScreenNeverSleep();
        }else{
            SetScreenSleepWithSystemSetting();
        }
        Debug.Log("OnApplicationFocus : "+focusStatus+" Sleep Time Out "+Screen.sleepTimeout);
    }

    void OnApplicationQuit()
    {
        SetScreenSleepWithSystemSetting();
        Debug.Log("OnApplicationQuit :  Sleep Time Out "+Screen.sleepTimeout);
    }

    public void SetScreenNeverSleep()
    {
        if(disableScreenSleepWhenFocuson)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;   
        }
    }

    public void SetScreenSleepWithSystemSetting()
    {
        if(enableScreenSlepWhenQuit)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;   
        }
    }
}
