// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): nothing is sent; each design event is recorded
// in DesignEvents.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static List<string> DesignEvents = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            DesignEvents.Add(eventName);
        }
    }
}
