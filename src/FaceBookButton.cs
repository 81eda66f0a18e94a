/*
 * Opens a fixed Facebook page when the pointer is released over this object and logs a click event
 * with the level name as the action.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FaceBookButton : MonoBehaviour, IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        OpenFacebook();
    }

    public static void OpenFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGameStudio");

        AnalyticsEvent.LogEvent("Click FaceBook Button", Application.loadedLevelName, string.Empty, 0);
    }
}
