/*
 * Opens either the MoreGamesManager publisher page or its more-games view, depending on a flag,
 * and logs which one. InterstitalHouseAdPanel also calls the static method when no house ad is
 * ready.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmerexGames.Common;
using ZenmerexGames.MoreGames;

public class MoreGameButton : MonoBehaviour, IPointerUpHandler
{
    public bool showPublisherPage = false;
    public string analyticsKeyWord = string.Empty;
    public void OnPointerUp(PointerEventData eventData)
    {
        OpenMoreGames(showPublisherPage , analyticsKeyWord);
    }
    /// <summary>
    /// 打开更多游戏
    /// </summary>
    /// <param name="publisherPageFlag">If set to <c>true</c> publisher page flag.</param>
    public static void OpenMoreGames(bool publisherPageFlag, string keyWrod = "")
    {
        if (publisherPageFlag)
        {
            Singleton<MoreGamesManager>.GetInstance().GoToPublisherPage();
        }
        else
        {
            Singleton<MoreGamesManager>.GetInstance().Show();
        }

		// Example: keyword "Menu" with the flag true gives the category "Menu Click OpenMoreGames
		// Button --> Publish Page ? True".
		AnalyticsEvent.LogEvent(keyWrod + " Click OpenMoreGames  Button --> Publish Page ? " + publisherPageFlag , 
		                        Application.loadedLevelName, string.Empty , 0);
    }
}
