// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): nothing is sent; each event goes to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Unlike the SDK's enum, this one has no Undefined or Start member; Complete and Fail keep the
    /// SDK's values.
    /// </summary>
    public enum GAProgressionStatus
    {
        Complete = 2,
        Fail = 3
    }

    public enum GAResourceFlowType
    {
        Source = 1,
        Sink = 2
    }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics: initialized (events are logged, not sent)");
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Debug.Log("GameAnalytics: progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("GameAnalytics: resource " + flowType + " " + currency + " " + amount + " " + itemType + ":" + itemId);
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics: design " + eventName);
        }
    }
}
