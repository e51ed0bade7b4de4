// Stand-in for the Playhaven SDK's PlayhavenReward: the amount that a promo rewards.
public class PlayhavenReward
{
    public int quantity;
}
