/*
 * Offer benefit holding external bonus game icon states keyed by int, for code that works with
 * IOfferBenefit values to read back.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class ExternalBonusGameBenefit : IOfferBenefit
    {
        public IDictionary<int, ExternalBonusGameBenefitIconState> ExternalBonusGameStates { get; }

        public ExternalBonusGameBenefit(
            IDictionary<int, ExternalBonusGameBenefitIconState> externalBonusGameStates)
        {
            // Nothing is copied or validated here, so empty maps and null both pass straight
            // through from the caller.
            ExternalBonusGameStates = externalBonusGameStates;
        }
    }
}
