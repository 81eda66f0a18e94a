/*
 * Drives an in-scene panel that promotes another game. Show fills the panel from
 * vg_owninterstitial's preloaded sprite and link when an ad is ready. Otherwise it either opens
 * the more-games page instead or shows the not-ready items. Awake stores the instance in a static
 * field, Start hides the panel unless it was already toggled, and CloseNewGamesPanel hides it and
 * runs the callback given to Show. The panel inherits the keyword and send switch from
 * AnalyticsEvent and logs its display and game-link clicks under HouseAdNewsPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using ZenmerexGames.Common;
using UnityEngine.Events;

public class InterstitalHouseAdPanel : AnalyticsEvent
{
    /// <summary>
    /// Set by the most recent Awake. Show logs an error and does nothing while it is null.
    /// </summary>
    private static InterstitalHouseAdPanel instance;

    public GameObject itemRoot;

    public List<GameObject> newGameReadyItems = new List<GameObject>();
    public List<GameObject> newGameNoReadyItems = new List<GameObject>();

    public Image newGamePanelImage;
    public Sprite newGamePanelImageSprite;

    public string newGamePanelGameLink = string.Empty;

    public Action onCloseCallback;

    public bool setNativeSize = true;

    /// <summary>
    /// TogglePanel clears this flag, so a Show that runs before Start is not undone by Start's
    /// hide.
    /// </summary>
    private bool initHide = true;

    #region unity function

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

        if (initHide)
        {
            TogglePanel(false);
        }

    }
    #endregion



    #region Function

    /// <summary>
    /// An empty keyword keeps the previous value, whether that came from the Inspector or an
    /// earlier call.
    /// </summary>
    public static void Show(string analyticsKeyWord = "", Action actionAfterClose = null, bool showMoreGamesWhileNoReady = true,  bool showPublisherPage = false )
    {
        if (instance == null)
        {
            Debug.LogError("Null InterstitalHouseAdPanel" + Time.time);
            return;
        }

        if (!string.IsNullOrEmpty(analyticsKeyWord))
        {
            instance.analyticsKeyWord = analyticsKeyWord;
        }

        instance.ShowNewGamesPanel(actionAfterClose ,showMoreGamesWhileNoReady, showPublisherPage);
    }

    private void TogglePanel(bool show)
    {
        initHide = false;
        ToggleOjectActive(itemRoot, show);
    }


    void ShowNewGamesPanel(Action actionAfterClose, bool showMoreGamesWhileNoReady = true , bool showPublisherPage = false)
    {
        onCloseCallback = actionAfterClose;

        var ready = vg_owninterstitial.IsReady();

        if (ready)
        {
            // Writes the sprite and link through ref, replacing the values held in the fields.
            vg_owninterstitial.GetPreLoadInfo(ref newGamePanelImageSprite, ref newGamePanelGameLink);
            newGamePanelImage.sprite = newGamePanelImageSprite;
            if (setNativeSize)
            {
                newGamePanelImage.SetNativeSize();
            }
        }
        else
        {
            // In this branch the more-games page opens, the close callback runs at once, and the
            // method returns without showing the panel or logging. If the flag is false, the panel
            // shows its not-ready items and keeps the link from before.
            if (showMoreGamesWhileNoReady)
            {
                MoreGameButton.OpenMoreGames(showPublisherPage, analyticsKeyWord);
                if (onCloseCallback != null)
                    onCloseCallback();
                return;
            }
        }

        // Ready and not-ready items are always set to opposite states.
        ToggleOjectActive(newGameReadyItems, ready);
        ToggleOjectActive(newGameNoReadyItems, !ready);
        TogglePanel(true);

        CheckLogEvent(sendAnalyticsEvnet, () =>
        {
            // The display is logged as a click. With keyword "Menu" and no ad ready it reads
            // "HouseAdNewsPanel Menuready:FalseGameLink: Clicked", plus any link already stored
            // after the colon.
            AnalyticsEvent.LogItemClickEvent(AnalyticsEvent._houseAdNewsPanel, analyticsKeyWord + "ready:" + ready + "GameLink:" + newGamePanelGameLink);
        });
    }

    public void OnClickNewGame()
    {
        CheckLogEvent(sendAnalyticsEvnet, () =>
        {
            AnalyticsEvent.LogItemClickEvent(AnalyticsEvent._houseAdNewsPanel, analyticsKeyWord + "_OnClickNewGame:" + newGamePanelGameLink);
        });

        // An empty link only writes a debug line; the click event is still logged above.
        if (!string.IsNullOrEmpty(newGamePanelGameLink))
        {
            Debug.Log("New Game Panel Game Link :(" + newGamePanelGameLink + ") --> Time " + Time.time);
            Application.OpenURL(newGamePanelGameLink);

        }
        else
        {
            Debug.Log("New Game Panel Game Link : is empty . Should not have this event --> Time " + Time.time);
        }
    }

    public void CloseNewGamesPanel()
    {
        TogglePanel(false);

        // The callback is not cleared, so every close runs it again until Show replaces it.
        if (onCloseCallback != null)
            onCloseCallback();

    }

    #endregion

    #region 功能方法


    public static void ToggleOjectActive(List<GameObject> list, bool active)
    {

        // A null list is ignored, and null entries are skipped by the single-object overload.
        if (list == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            ToggleOjectActive(list[i], active);
        }
    }

    public static void ToggleOjectActive(GameObject item, bool active)
    {
        // SetActive is called only when the state actually changes.
        if (item != null && item.activeSelf != active)
        {
            item.SetActive(active);
        }

    }

    #endregion
}
