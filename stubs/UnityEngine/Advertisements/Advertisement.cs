// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ready unless a test sets TestAdReady; a ready ad plays to the end at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Test-facing: while set, every zone has an ad ready.
        /// </summary>
        public static bool TestAdReady;

        /// <summary>
        /// The zone of every ad shown, in order.
        /// </summary>
        public static readonly List<string> shownZones = new List<string>();

        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId, bool testMode)
        {
            if (string.IsNullOrEmpty(appId))
            {
                Debug.LogError("Advertisement: no game id to initialize with");
                return;
            }
            isInitialized = true;
        }

        public static bool IsReady(string zoneId)
        {
            return TestAdReady;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (IsReady(zoneId))
            {
                shownZones.Add(zoneId);
                result = ShowResult.Finished;
            }
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
