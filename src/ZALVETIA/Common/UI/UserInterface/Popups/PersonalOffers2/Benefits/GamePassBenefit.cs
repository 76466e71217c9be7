/*
 * Offer benefit exposing game pass icon states keyed by int through IconStates, fixed at
 * construction.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class GamePassBenefit : IOfferBenefit
    {

        public IDictionary<int, GamePassBenefitIconState> IconStates { get; }

        public GamePassBenefit(IDictionary<int, GamePassBenefitIconState> iconStates)
        {
            // Kept by reference, without a copy or a null check.
            IconStates = iconStates;
        }
    }
}
