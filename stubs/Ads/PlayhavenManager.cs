// Stand-in for the Playhaven SDK's PlayhavenManager events: the ad server is not rebuilt; the host
// raises a purchase or a reward with ReportPurchase and ReportReward.
public static class PlayhavenManager
{
    public static event System.Action<PlayhavenPurchase> makePurchaseEvent;
    public static event System.Action<PlayhavenReward> unlockedRewardEvent;

    public static void ReportPurchase(PlayhavenPurchase purchase)
    {
        if (makePurchaseEvent != null)
        {
            makePurchaseEvent(purchase);
        }
    }

    public static void ReportReward(PlayhavenReward reward)
    {
        if (unlockedRewardEvent != null)
        {
            unlockedRewardEvent(reward);
        }
    }
}
