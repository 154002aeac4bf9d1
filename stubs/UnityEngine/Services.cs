// Stand-in for the services the game reports to: UnityEngine.Social (achievements and scores are
// recorded and printed), UnityEngine.Analytics (events are printed) and UnityEngine.Advertisements
// (an ad stand-in: an ad is always ready, and showing one prints its placement and reports Finished).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Every report made, in order.</summary>
        public static readonly List<string> Reports = new List<string>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Record("[achievement] " + achievementID + " " + progress);
            // The callback always gets true here, whereas Unity's Social hands the report to the
            // active social platform, which reports its own success.
            callback?.Invoke(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Record("[score] " + board + " " + score);
            callback?.Invoke(true);
        }

        static void Record(string line)
        {
            Reports.Add(line);
            Console.WriteLine(line);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("[analytics] " + customEventName + " " + string.Join(", ", (eventData ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}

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
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static bool testMode
        {
            get { return true; }
        }

        /// <summary>
        /// gameId and testMode are ignored, so testMode reads true whatever is passed, where
        /// Unity's reflects the value given at initialization.
        /// </summary>
        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
