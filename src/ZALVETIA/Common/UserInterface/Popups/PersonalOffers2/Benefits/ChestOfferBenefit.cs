/*
 * IOfferBenefit whose get-only property wraps collectibles benefit icon states keyed by int,
 * storing the caller's dictionary directly.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class ChestOfferBenefit : IOfferBenefit
    {
        public IDictionary<int, CollectiblesBenefitIconState> BenefitInfos { get; }

        public ChestOfferBenefit(IDictionary<int, CollectiblesBenefitIconState> info)
        {
            this.BenefitInfos = info;
        }
    }
}
