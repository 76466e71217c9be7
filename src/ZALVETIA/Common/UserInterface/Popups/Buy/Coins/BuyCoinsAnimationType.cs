namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins
{
    /// <summary>
    /// Picks the animation played on the buy coins panel, and None plays nothing.
    /// </summary>
    public enum BuyCoinsAnimationType
    {
        None,
        Coin,
        CoinPrice,              //Price Animation, just like coins but coin replaced with $
        CoinPriceX,             //Price Animation, just like coins but coin replaced with X
    }
}
