using GameAnalyticsSDK;

/// <summary>
/// Sends the game's design events to analytics.
/// </summary>
public class GAManager : SingletonForScripts<GAManager>
{
    public void LogDesignEvent(string name)
    {
        GameAnalytics.NewDesignEvent(name);
    }
}
