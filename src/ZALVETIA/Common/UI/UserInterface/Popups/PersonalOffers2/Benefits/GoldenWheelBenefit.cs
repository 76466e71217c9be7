/*
 * Offer benefit that holds golden wheel icon states keyed by int and exposes them through a
 * get-only property.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class GoldenWheelBenefit : IOfferBenefit
    {

        public IDictionary<int, GoldenWheelBenefitIconState> GoldenWheelStates { get; }

        public GoldenWheelBenefit(IDictionary<int, GoldenWheelBenefitIconState> goldenWheelStates)
        {
            // The same dictionary instance the caller passed is stored, so later edits to it are
            // visible here.
            GoldenWheelStates = goldenWheelStates;
        }
    }
}
