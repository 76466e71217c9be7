/*
 * Maps each personal offer layout to a string through Monosyne's Value attribute, with Unknown
 * carrying "unknown".
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates
{
    public enum PersonalOffersLayoutType
    {
        [Value("unknown")] Unknown,
        [Value("oldSchool")] OldSchool,
        [Value("bigPicture")] BigPicture,
        [Value("newLook")] NewLook,
        [Value("basicBundle")] BasicBundle,
        /// <summary>
        /// These strings start with a digit, which a C# identifier cannot, so the members are
        /// spelled TwoPo, ThreePo and FourPo.
        /// </summary>
        [Value("2PO")] TwoPo,
        [Value("3PO")] ThreePo,
        [Value("4PO")] FourPo,
        [Value("rolling1")] RollingFirstPurchase,
        [Value("rolling2")] RollingSecondPurchase,
        [Value("rolling3")] RollingThirdPurchase,
        [Value("3 PO boosters package")] ThreePoBoostersPackage,
    }
}
