/*
 * On pointer release, opens the studio's Twitter page and logs an analytics event with the
 * currently loaded level name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class TwitterButton : MonoBehaviour, IPointerUpHandler
{

    public void OnPointerUp(PointerEventData eventData)
    {
        OpenTwitter();
    }

    public static void OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
        AnalyticsEvent.LogEvent("Click Twitter Button", Application.loadedLevelName, String.Empty, 0);
    }

}
