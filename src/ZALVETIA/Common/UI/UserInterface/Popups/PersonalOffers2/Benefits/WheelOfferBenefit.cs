/*
 * Offer benefit holding wheel icon states keyed by int, exposed through WheelBenefits.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class WheelOfferBenefit : IOfferBenefit
    {

        public IDictionary<int, WheelBenefitIconState> WheelBenefits { get; }

        public WheelOfferBenefit(IDictionary<int, WheelBenefitIconState> wheelBenefits)
        {
            // The reference is stored directly, so later changes to the caller's dictionary appear
            // here.
            WheelBenefits = wheelBenefits;
        }
    }
}
