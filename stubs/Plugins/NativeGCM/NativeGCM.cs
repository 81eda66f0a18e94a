// Stand-in for the NativeGCM push and native-notification plug-ins: no push service is reached; the setup is recorded and a test raises the events.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeGCM
{
    private static NativeGCM instance;

    public string[] projectIds;
    public bool showNotifications;
    public string serverUrl;

    /// <summary>
    /// Set once the game asks for a registration id.
    /// </summary>
    public bool deviceRegistrationRequested;

    public static NativeGCM Instance()
    {
        if (instance == null)
        {
            instance = new NativeGCM();
        }
        return instance;
    }

    public void Init(string[] projectIds, bool showNotifications, string serverUrl)
    {
        this.projectIds = projectIds;
        this.showNotifications = showNotifications;
        this.serverUrl = serverUrl;
    }

    public void RegisterDevice()
    {
        deviceRegistrationRequested = true;
    }
}

/// <summary>
/// The push callbacks; plain delegates, so a test raises one by invoking it.
/// </summary>
public static class NativeGCMAgent
{
    public static Action<string> OnDeviceRegistered;
    public static Action<string> OnFailedToRegisterDevice;
    public static Action OnDeviceUnregistered;
    public static Action<string> OnFailedToUnregisterDevice;
    public static Action<string> OnMessageSentToCloud;
    public static Action<string, string> OnFailedToSendMessageToCloud;
    public static Action<string, string> OnDeviceRegistrationIdPosted;
    public static Action<string, string> OnFailedToPostDeviceRegistrationId;
    public static Action<Dictionary<string, string>> OnNotificationReceived;

    /// <summary>
    /// Keeps the first listener object across scene loads and destroys any later one.
    /// </summary>
    public static void RetainGameObject(ref bool instanceFound, GameObject gameObject)
    {
        if (instanceFound)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }
        instanceFound = true;
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }
}

/// <summary>
/// The notification-clicked callback (a plain delegate a test invokes) and the same listener keeping.
/// </summary>
public static class NativeNotificationAgent
{
    public static Action<Dictionary<string, string>> OnNotificationClicked;

    public static void RetainGameObject(ref bool instanceFound, GameObject gameObject)
    {
        NativeGCMAgent.RetainGameObject(ref instanceFound, gameObject);
    }
}
