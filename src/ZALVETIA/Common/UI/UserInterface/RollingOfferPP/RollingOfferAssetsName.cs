/*
 * Names rolling offer asset entries, each with a Value string.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    /// <summary>
    /// Members have no explicit numbers, so they count from 0 in order: LayoutType is 0,
    /// BackgroundAfterPurchase1 is 3 and CoinsPicture4 is 14. Inserting a member shifts every later
    /// value.
    /// </summary>
    public enum RollingOfferAssetsName
    {
        [Value("layoutType")]
        LayoutType,

        [Value("disclaimerText")]
        DisclaimerText,
            
        [Value("timerTimestamp")]
        TimerTimestamp,

        /// <summary>
        /// Background strings use a two-digit suffix after an underscore, as in _01, while coin
        /// pictures end in a bare digit.
        /// </summary>
        [Value("backgroundAfterPurchase_01")] 
        BackgroundAfterPurchase1,

        [Value("backgroundAfterPurchase_02")] 
        BackgroundAfterPurchase2,

        [Value("backgroundAfterPurchase_03")] 
        BackgroundAfterPurchase3,

        [Value("backgroundAfterPurchase_04")] 
        BackgroundAfterPurchase4,
        
        [Value("backgroundBeforePurchase_01")]
        BackgroundBeforePurchase1,
        
        [Value("backgroundBeforePurchase_02")]
        BackgroundBeforePurchase2,
        
        [Value("backgroundBeforePurchase_03")]
        BackgroundBeforePurchase3,
        
        [Value("backgroundBeforePurchase_04")]
        BackgroundBeforePurchase4,
        
        [Value("coinsPicture1")]
        CoinsPicture1,
        
        [Value("coinsPicture2")]
        CoinsPicture2,
        
        [Value("coinsPicture3")]
        CoinsPicture3,
        
        [Value("coinsPicture4")]
        CoinsPicture4,
    }
}
