using System;
using UnityEngine;
using System.Collections.Generic;

public class NativeNotificationListener : MonoBehaviour {
	public bool debug = true;
	public NativeNotificationListener()
	{
	}
	static bool _instanceFound = false;
	// Use this for initialization
	void Awake () {
		// (optional)
		// ensure only one game object contains NativeNotificationListener component
		// this is optional and only useful when you have multiple game objects 
		// with NativeNotificationListener component being attached to them (which we don't do in the demo scenes) 
		// do not destroy it if it's the latest scene that also created a new game object with NativeNotificationListener component attached to it
		NativeNotificationAgent.RetainGameObject(ref _instanceFound, gameObject);
	}

	void OnEnable()
	{
		NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
	}

	void OnDisable()
	{
		NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
	}

	void OnNotificationClicked(Dictionary<string, string> notification)
	{
		if(notification["action"] == "opengame")
		{
			Application.OpenURL("market://details?id=" + Uri.EscapeDataString(notification["actioninfo"] ?? string.Empty));
		}
		else if(notification["action"] == "openurl")
		{
			Uri link;
			if(IsWebLink(notification["actioninfo"], out link))
			{
				Application.OpenURL(link.AbsoluteUri);
			}
		}
	}

	private static bool IsWebLink(string url, out Uri link)
	{
		return Uri.TryCreate(url, UriKind.Absolute, out link)
			&& (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps);
	}
}
