/*
 * Offer benefit carrying new extra picks icon states keyed by int, exposed through the ExtraWheels
 * property.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class ExtraNewPicksOfferBenefit : IOfferBenefit
    {
        public IDictionary<int, NewExtraPicksBenefitIconState> ExtraWheels { get; }

        public ExtraNewPicksOfferBenefit(
            IDictionary<int, NewExtraPicksBenefitIconState> extraWheels)
        {
            // The dictionary reference is kept, so the benefit and its caller share one map.
            ExtraWheels = extraWheels;
        }
    }
}
