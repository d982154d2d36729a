// Stand-in for the GameAnalytics SDK: the progression and design events in the overloads the game
// calls. It sends nothing anywhere; each event is written to the log with Debug.Log.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GA_Progression
    {
        public enum GAProgressionStatus
        {
            GAProgressionStatusStart,
            GAProgressionStatusComplete,
            GAProgressionStatusFail
        }
    }

    public static class GameAnalytics
    {
        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, string progression03 = null)
        {
            Log(status + " " + progression01 + " " + progression02 + (progression03 == null ? "" : " " + progression03));
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, int score)
        {
            Log(status + " " + progression01 + " " + progression02 + " score " + score);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Log(status + " " + progression01 + " " + progression02 + " " + progression03 + " score " + score);
        }

        public static void NewDesignEvent(string eventName)
        {
            Log("Design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Log("Design " + eventName + " " + eventValue);
        }

        static void Log(string text)
        {
            Debug.Log("GameAnalytics: " + text);
        }
    }
}
