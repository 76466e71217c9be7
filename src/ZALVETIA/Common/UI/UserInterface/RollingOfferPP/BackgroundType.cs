/*
 * Rolling offer background kinds, each tagged with a Value string; Before is 0.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public enum BackgroundType
    {
        [Value("BackgroundBeforePurchase")]
        Before = 0,
        [Value("BackgroundAfterPurchase")]
        After = 1,
        [Value("CoinsPicture")]
        Coins = 2
    }
}
