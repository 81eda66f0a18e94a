/*
 * Builds analytics event names by joining keyword strings with spaces and sends them to the Google
 * Analytics V4 instance. The constants supply the words. The static Log* helpers put a category
 * such as Unlock first and an outcome such as Show Menu, Clicked or Success last, then hand the
 * words to LogEvent(params). That overload joins them with InfoBuilder and sends the result as the
 * category, with the loaded level name as the action, an empty label and value 0. The instance
 * fields let scene objects and subclasses carry a keyword and a send switch, which CheckLogEvent
 * tests before running a logging callback.
 */
using UnityEngine;

using System;
using System.Text;

/// <summary>
/// Deriving from MonoBehaviour lets scene objects and subclasses such as InterstitalHouseAdPanel
/// inherit the keyword and send switch below.
/// </summary>
public class AnalyticsEvent : MonoBehaviour
{
    #region 事件类型
    // Unlock
    public const string _unlock = "Unlock";

    // Upgrade
    public const string _upgrade = "Upgrade";
    #endregion

    #region 事件关键字

    // Vehicle
    public const string _vehicle = "Vehicle";

    // Map
    public const string _map = "Map";

    // Paint
    public const string _paint = "Paint";

    // Wheel
    public const string _wheel = "Wheel";

    // GameMode
    public const string _gameMode = "GameMode";

    // Unlock Vehicle
    public const string _unlockVehicle = "UnlockVehicle";

    // Unlock Map
    public const string _unlockScene = "UnlockMap";

    // Unlock Paint
    public const string _unlockPaint = "UnlockPaint";

    // Unlock Wheel
    public const string _unlockWheel = "UnlockWheel";

    // Unlock GameMode
    public const string _unlockGameMode = "UnlockGameMode";

    // Upgrade vehicle
    public const string _upgradeVehicle = "UpgradeVehicle";

    // Free Coin
    public const string _freeCoin = "Free Coins";

    // Add Oil
    public const string _addOil = "Add Oil";

    // Fly Gift
    public const string _flyGift = "Fly Gift";

    // Clicked
    public const string _clicked = "Clicked";

    // Success
    public const string _success = "Success";

    // Coins
    public const string _coins = "Coins";

    // Dollar
    public const string _dollar = "Dollar";

    // Watch Ad
    public const string _watchAd = "Watch Ad";



    // By
    public const string _by = "By";

    // By Coins
    public const string _byCoins = "ByCoins";

    // By Dollar
    public const string _byDollar = "ByDollar";

    //By watch ad
    public const string _byWatchAd = "ByWatch Ad";



    // Show
    public const string _show = "Show";

    // Show Menu
    public const string _showMenu = "Show Menu";

    // Show Button
    public const string _showButton = "Show Button";

    // In Game Play
    public const string _inGamePlay = "InGamePlay";

    public const string _purchaseRemoveAd = "Purchase Remove Ad";

    public const string _houseAdBaner = "HouseAdBanner";

    public const string _houseAdNewsPanel = "HouseAdNewsPanel";

    public const string _houseAdInterstitial = "HouseAdInterstitial";

    #endregion

    /// <summary>
    /// Subclasses append this to their event text; it stays empty unless set in the Inspector or by
    /// code.
    /// </summary>
    public string analyticsKeyWord = string.Empty;
    /// <summary>
    /// Per-object switch; logging callbacks run only while it is true.
    /// </summary>
    public bool sendAnalyticsEvnet = true;


    #region check send
    /// <summary>
    /// The callback runs only when the item exists, its switch is on and the callback is non-null.
    /// A null item therefore silences the event instead of throwing.
    /// </summary>
    public static void CheckLogEvent(AnalyticsEvent item , Action analyticsEvent)
    {
        if (item != null && item.sendAnalyticsEvnet && analyticsEvent != null)
        {
            analyticsEvent.Invoke();
        }
    }

    /// <summary>
    /// Overload for callers that keep their own switch, such as PurchaseRemoveAdButton.
    /// </summary>
    public static void CheckLogEvent(bool sendAnalyticsEvnet , Action analyticsEvent)
    {
        if (sendAnalyticsEvnet && analyticsEvent != null)
        {
            analyticsEvent.Invoke();
        }
    }
    #endregion

    #region 解锁gamemode

    /// <summary>
    /// 查看解锁游戏功能菜单
    /// </summary>
    public static void LogUnlockGameModeShowMenu(string keyword, string unlockType)
    {
        // The keyword is glued to GameMode with no space. With keyword "Race" and unlockType
        // "Coins" the event reads "GameModeRace Coins Show Menu".
        AnalyticsEvent.LogItemShowMenuEvent(AnalyticsEvent._gameMode + keyword, unlockType);
    }

    public static void LogUnlockGameModeClick(string keyword, string unlockType)
    {
        // Goes through the Unlock path, so with "Race" and "Coins" the event reads "Unlock
        // GameMode Race Coins Clicked".
        AnalyticsEvent.LogUnlockItemClickEvent(AnalyticsEvent._gameMode, keyword, unlockType);
    }

    public static void LogUnlockGameModeSuccess(string keyword, string unlockType)
    {
        AnalyticsEvent.LogUnlockItemSuccessEvent(AnalyticsEvent._gameMode, keyword, unlockType);
    }
    #endregion

    #region 基本事件

    public static void LogItemShowEvent(string itemType)
    {
        // Example: itemType "Map" gives the category "Map Show".
        LogEvent(itemType, AnalyticsEvent._show);
    }

    public static void LogItemShowEvent(string itemType , string keyword)
    {
        LogEvent(itemType, keyword, AnalyticsEvent._show);
    }

    public static void LogItemShowMenuEvent(string itemType)
    {
        LogEvent(itemType ,AnalyticsEvent._showMenu);
    }

    public static void LogItemShowMenuEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, AnalyticsEvent._showMenu);
    }
    /// <summary>
    /// 點擊記錄事件
    /// </summary>
    public static void LogItemClickEvent(string itemType)
    {
        LogEvent(itemType, AnalyticsEvent._clicked);
    }

   
    public static void LogItemClickEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, AnalyticsEvent._clicked);
    }

    public static void LogItemClickEvent(string itemType, string keyword , string buttonType)
    {
        LogEvent(itemType, keyword, buttonType ,AnalyticsEvent._clicked);
    }

    /// <summary>
    /// 成功记录事件
    /// </summary>
    /// <param name="itemType">项目</param>
    public static void LogItemSuccessEvent(string itemType)
    {
        LogEvent(itemType, AnalyticsEvent._success);
    }

    public static void LogItemSuccessEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, AnalyticsEvent._success);
    }

    public static void LogItemSuccessEvent(string itemType, string keyword , string buttonType)
    {
        LogEvent(itemType, keyword, buttonType ,AnalyticsEvent._success);
    }

    #endregion

    #region 解锁方面的统计

    public static void LogUnlockItemShowMenuEvent(string itemType)
    {
        // Example: itemType "Vehicle" gives "Unlock Vehicle Show Menu".
        LogEvent(AnalyticsEvent._unlock, itemType, AnalyticsEvent._showMenu);
    }

    public static void LogUnlockItemShowMenuEvent(string itemType , string keyword)
    {
        LogEvent(AnalyticsEvent._unlock, itemType, keyword, AnalyticsEvent._showMenu);
    }

    /// <summary>
    /// 解锁点击
    /// </summary>
    public static void LogUnlockItemClickEvent(string itemType , string unlockType)
    {
        LogEvent(AnalyticsEvent._unlock, itemType, unlockType, AnalyticsEvent._clicked);
    }

    public static void LogUnlockItemClickEvent(string itemType, string keyword , string unlockType)
    {
        // Example: ("Paint", "Red", "ByCoins") gives "Unlock Paint Red ByCoins Clicked".
        LogEvent(AnalyticsEvent._unlock, itemType, keyword, unlockType, AnalyticsEvent._clicked);
    }

    /// <summary>
    /// 解锁成功
    /// </summary>
    /// <param name="itemType">项目</param>
    /// <param name="unlockType">解锁方式</param>
    public static void LogUnlockItemSuccessEvent(string itemType , string unlockType)
    {
        LogEvent(AnalyticsEvent._unlock, itemType, unlockType, AnalyticsEvent._success);
    }

    public static void LogUnlockItemSuccessEvent(string itemType, string keyword ,string unlockType)
    {
        LogEvent(AnalyticsEvent._unlock, itemType, keyword, unlockType, AnalyticsEvent._success);
    }
    #endregion

    #region 基础
    /// <summary>
    /// Calls with several strings land here and are joined by InfoBuilder. A single string binds to
    /// LogEvent(string) instead, because an exact match beats the params form. Four strings also
    /// land here, since the last string cannot convert to the long of the four-argument overload.
    /// </summary>
    public static void LogEvent(params string[] words)
    {
        // The action is always the name of the currently loaded level.
        AnalyticsEvent.LogEvent(InfoBuilder(words), Application.loadedLevelName, string.Empty, 0);
    }

    public static void LogEvent(string eventCategory)
    {
        AnalyticsEvent.LogEvent(eventCategory, Application.loadedLevelName, string.Empty, 0);
    }

    /// <summary>
    /// Logs the event.
    /// </summary>
    /// <param name="eventCategory">Event category.</param>
    /// <param name="eventAction">Event action.</param>
    /// <param name="eventLabel">Event label.</param>
    /// <param name="value">Value.</param>
    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        // If no instance exists, the event is dropped and only an error is logged.
        if (GoogleAnalyticsV4.getInstance() != null)
        {
            GoogleAnalyticsV4.getInstance().LogEvent(eventCategory, eventAction, eventLabel, value);
        }
        else
        {
            Debug.LogError("Null Google Analytics Instance");
        }
    }

    /// <summary>
    /// 多组单词组成信息
    /// </summary>
    /// <returns>The builder.</returns>
    /// <param name="words">Words.</param>
    public static string InfoBuilder(params string[] words)
    {
        // Words are joined with one space, and null or empty words are skipped.
        string separator = " ";

        System.Text.StringBuilder builder = new StringBuilder();

        for (int i = 0; i < words.Length; i++)
        {
            if (!string.IsNullOrEmpty(words[i]))
            {
                builder.Append(words[i]);

                // The space is skipped only after the last index, so an empty last word leaves a
                // trailing space. ["Unlock", null, "Map", ""] gives "Unlock Map " and an empty
                // array gives "".
                if (i != words.Length - 1)
                {
                    builder.Append(separator);
                }

            }
        }

        return builder.ToString();

    }

    #endregion

}
