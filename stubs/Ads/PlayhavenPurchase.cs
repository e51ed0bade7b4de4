// Stand-in for the Playhaven SDK's PlayhavenPurchase: the product that a promo offers for sale.
public class PlayhavenPurchase
{
    public string productIdentifier;
}
