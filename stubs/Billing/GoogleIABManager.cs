// Stand-in for the Google Play billing plugin's GoogleIABManager: the event that reports a failed
// purchase.
public static class GoogleIABManager
{
    public static event System.Action<string> purchaseFailedEvent;

    internal static void ReportFailure(string message)
    {
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(message);
        }
    }
}
