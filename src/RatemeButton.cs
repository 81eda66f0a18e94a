/*
 * Opens the rating page through the RatemeHandler singleton on pointer release and logs a click by
 * calling GoogleAnalyticsV4 directly rather than through AnalyticsEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmerexGames.Rateme;
using ZenmerexGames.Common;

public class RatemeButton : MonoBehaviour, IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        ShowGameRatePage();
    }

    public static void ShowGameRatePage()
    {
        Singleton<RatemeHandler>.GetInstance().ShowGamePage();

        GoogleAnalyticsV4.getInstance().LogEvent("Click Rateme Button", Application.loadedLevelName, string.Empty, 0);
    }

}
