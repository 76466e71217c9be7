/*
 * Offer versions; RollingOffer is the default 0 and RollingOfferV2 is 1.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public enum RollingOfferVersion
    {
        RollingOffer = default,
        RollingOfferV2
    }
}
