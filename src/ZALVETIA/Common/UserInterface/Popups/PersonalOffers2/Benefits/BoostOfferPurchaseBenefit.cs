/*
 * IOfferBenefit whose get-only property holds boost benefit icon states keyed by int, keeping the
 * constructor's dictionary reference as is.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class BoostOfferPurchaseBenefit : IOfferBenefit
    {
        public IDictionary<int, BoostBenefitIconState> BoostStates { get; }

        public BoostOfferPurchaseBenefit(IDictionary<int, BoostBenefitIconState> boostStates)
        {
            BoostStates = boostStates;
        }
    }
}
