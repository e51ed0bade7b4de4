// Stand-in for the Google Play billing plugin's GoogleIAB: no store is reached; every purchase answers
// unpaid through GoogleIABManager.purchaseFailedEvent and grants nothing.
public static class GoogleIAB
{
    public static void purchaseProduct(string sku)
    {
        GoogleIABManager.ReportFailure("Purchase of " + sku + " was not paid");
    }
}
