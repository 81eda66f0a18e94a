#pragma warning disable 67
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// the callbacks for NativeGCM events
// you can add one or more instances of this component to a gameobject to structure your code in a more controlled and certain way
// calls on other game objects (rather than on the same gameobject as the one component is attached to) is allowed for most callbacks
public class NativeGCMListener : MonoBehaviour
{
	bool _debug = true;	// whether or not to debug this class
	
	static bool _instanceFound = false;	// static because OnApplicationQuit causes OnDestroy to be called on all monobehaviours in the scene before destroying them
    void Awake()
	{
		// (optional)
		// ensure only one game object contains NativeGCMListener component
		// this is optional and only useful when you have multiple game objects 
		// with NativeGCMListener component being attached to them (which we don't do in the demo scenes) 
		// do not destroy it if it's the latest scene that also created a new game object with NativeGCMListener component attached to it
		NativeGCMAgent.RetainGameObject(ref _instanceFound, gameObject);
		
		NativeGCM.Instance();
    }
	void Start ()
	{
		string[] projectIds = new string[] { vg_interstitial.GAndroidPushNotId };
		UnityEngine.Debug.Log("startup " + projectIds[0]);
		NativeGCM.Instance().Init(projectIds, true, vg_interstitial.houseadslink);
		NativeGCM.Instance().RegisterDevice();	// register the device to get a registration id; this is optional globally if you've already registered
												// this method will execute at once or after a delay, depending on whether GCM is ready or not
	}
	
	void OnEnable()
	{
		// register for events
		NativeGCMAgent.OnDeviceRegistered += OnDeviceRegistered;
		NativeGCMAgent.OnFailedToRegisterDevice += OnFailedToRegisterDevice;
		NativeGCMAgent.OnDeviceUnregistered += OnDeviceUnregistered;
		NativeGCMAgent.OnFailedToUnregisterDevice += OnFailedToUnregisterDevice;
		NativeGCMAgent.OnMessageSentToCloud += OnMessageSentToCloud;
		NativeGCMAgent.OnFailedToSendMessageToCloud += OnFailedToSendMessageToCloud;
		NativeGCMAgent.OnDeviceRegistrationIdPosted += OnDeviceRegistrationIdPosted;
		NativeGCMAgent.OnFailedToPostDeviceRegistrationId += OnFailedToPostDeviceRegistrationId;
		NativeGCMAgent.OnNotificationReceived += OnNotificationReceived;
	}
	
	void OnDisable()
	{
		// remove all attached events
		NativeGCMAgent.OnDeviceRegistered -= OnDeviceRegistered;
		NativeGCMAgent.OnFailedToRegisterDevice -= OnFailedToRegisterDevice;
		NativeGCMAgent.OnDeviceUnregistered -= OnDeviceUnregistered;
		NativeGCMAgent.OnFailedToUnregisterDevice -= OnFailedToUnregisterDevice;
		NativeGCMAgent.OnMessageSentToCloud -= OnMessageSentToCloud;
		NativeGCMAgent.OnFailedToSendMessageToCloud -= OnFailedToSendMessageToCloud;
		NativeGCMAgent.OnDeviceRegistrationIdPosted -= OnDeviceRegistrationIdPosted;
		NativeGCMAgent.OnFailedToPostDeviceRegistrationId -= OnFailedToPostDeviceRegistrationId;
		NativeGCMAgent.OnNotificationReceived -= OnNotificationReceived;
	}

    void OnDeviceRegistered(string registrationId)
    {
		StartCoroutine (savecodenow (registrationId));
        if(_debug)
			Debug.Log(GetType().ToString() + "::OnDeviceRegistered fired. registrationId -> " + registrationId);
    }

	IEnumerator savecodenow(string code){
        WWW www = new WWW(vg_interstitial.houseadslink + "/androidpush.php?savedevicecode=" + code + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + UnityEngine.SystemInfo.deviceUniqueIdentifier);
        yield return www;
        www.Dispose();
	}

    void OnFailedToRegisterDevice(string err)
    {
        if(_debug)
            Debug.Log(GetType().ToString() + "::OnFailedToRegisterDevice fired. Error -> " + err);
    }

    void OnDeviceUnregistered()
    {
        if(_debug)
            Debug.Log(GetType().ToString() + "::OnDeviceUnregistered fired.");
    }

    void OnFailedToUnregisterDevice(string err)
    {
        if(_debug)
            Debug.Log(GetType().ToString() + "::OnFailedToUnregisterDevice fired. Error -> " + err);
    }

    void OnMessageSentToCloud(string msgId)
    {
        if(_debug)
            Debug.Log(GetType().ToString() + "::OnMessageSentToCloud fired. msgId -> " + msgId);
    }

    void OnFailedToSendMessageToCloud(string msgId, string err)
    {
        if(_debug)
            Debug.Log(GetType().ToString() + "::OnFailedToSendMessageToCloud fired. msgId -> " + msgId + ", Error -> " + err);
    }

    void OnDeviceRegistrationIdPosted(string registrationId, string response)
    {
        if(_debug)
            Debug.Log(GetType().ToString() + "::OnDeviceRegistrationIdPosted fired. registrationId -> " + registrationId + ", response -> " + response);
    }

    void OnFailedToPostDeviceRegistrationId(string registrationId, string err)
    {
        if(_debug)
            Debug.Log(GetType().ToString() + "::OnFailedToPostDeviceRegistrationId fired. registrationId -> " + registrationId + ", Error -> " + err);
    }

    void OnNotificationReceived(Dictionary<string, string> notification)
    {
        if(_debug)
		{
            Debug.Log(GetType().ToString() + "::OnNotificationReceived fired. notification.fields -> " + notification.Count);
			List<string> keyList = new List<string>(notification.Keys); // loop through keys in case you need it
			for(int i = 0; i < keyList.Count; i ++)
			{
                string key = keyList[i];
                if(key != null)
                {
                    string value = notification[key];
                    if(value != null)
                    {
                        Debug.Log("notification[\"" + key + "\"] -> " + value);
                    }
                }
			}
		}
    }
}
