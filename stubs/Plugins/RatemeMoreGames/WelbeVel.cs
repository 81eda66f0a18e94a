// Stand-in for the WelbeVel rate-me and more-games SDK: no prompt or page opens; what was asked for is recorded and completed levels are counted.
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.Common
{
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T GetInstance()
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

namespace WelbeVel.Rateme
{
    public class RatemeHandler : WelbeVel.Common.Singleton<RatemeHandler>
    {
        /// <summary>
        /// Set when the rate prompt would be on screen; Reset clears it.
        /// </summary>
        public bool promptShown;

        /// <summary>
        /// How many times the game's store page would have been opened.
        /// </summary>
        public int gamePageOpenCount;

        public void ShowNow()
        {
            promptShown = true;
        }

        public void Reset()
        {
            promptShown = false;
        }

        public void ShowGamePage()
        {
            gamePageOpenCount++;
        }
    }

    public class RatemeLevelHandler : WelbeVel.Common.Singleton<RatemeLevelHandler>
    {
        private const string CountKey = "Rateme_PlayedLevelCount";
        private const string LevelKeyPrefix = "Rateme_Level_";

        /// <summary>
        /// Counts the level once per id (kept in PlayerPrefs); no rate prompt is shown, so the game goes on at once.
        /// </summary>
        public void CompleteLevel(string levelId, UnityAction onFinished)
        {
            if (PlayerPrefs.GetInt(LevelKeyPrefix + levelId, 0) == 0)
            {
                PlayerPrefs.SetInt(LevelKeyPrefix + levelId, 1);
                PlayerPrefs.SetInt(CountKey, PlayedLevelCount() + 1);
            }
            if (onFinished != null)
            {
                onFinished();
            }
        }

        public static int PlayedLevelCount()
        {
            return PlayerPrefs.GetInt(CountKey, 0);
        }
    }
}

namespace WelbeVel.MoreGames
{
    public class MoreGamesManager
    {
        public UnityEvent ShowEventHandler = new UnityEvent();
        public UnityEvent CloseEventHandler = new UnityEvent();

        /// <summary>
        /// Set while the more-games page would be on screen.
        /// </summary>
        public bool shown;

        /// <summary>
        /// How many times the publisher's store page would have been opened.
        /// </summary>
        public int publisherPageOpenCount;

        public void Show()
        {
            shown = true;
            ShowEventHandler.Invoke();
        }

        /// <summary>
        /// What the page's close button does.
        /// </summary>
        public void Close()
        {
            shown = false;
            CloseEventHandler.Invoke();
        }

        public void GoToPublisherPage()
        {
            publisherPageOpenCount++;
        }
    }
}
