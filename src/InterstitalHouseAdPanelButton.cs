/*
 * Opens the house ad panel on pointer release, passing this object's Inspector keyword and flags
 * and no close callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InterstitalHouseAdPanelButton : MonoBehaviour, IPointerUpHandler
{
    public bool showPublisherPage = false;

    public string analyticsKeyWord = string.Empty;

    public bool showMoreGamesWhileNoReady = true;

    public void OnPointerUp(PointerEventData eventData)
    {
        InterstitalHouseAdPanel.Show(analyticsKeyWord, null, showMoreGamesWhileNoReady , showPublisherPage);
    }
}
