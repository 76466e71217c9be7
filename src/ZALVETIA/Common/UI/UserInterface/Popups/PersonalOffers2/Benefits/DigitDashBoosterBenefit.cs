/*
 * Offer benefit that exposes digit dash booster icon states keyed by int, set once in the
 * constructor.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class DigitDashBoosterBenefit : IOfferBenefit
    {

        public IDictionary<int, DigitDashBoosterBenefitIconState> DigitDashBooster { get; }

        public DigitDashBoosterBenefit(IDictionary<int, DigitDashBoosterBenefitIconState> digitDashBooster)
        {
            // The caller's dictionary is kept as is, and an empty or null one is accepted
            // unchanged.
            DigitDashBooster = digitDashBooster;
        }
    }
}
