/*
 * IOfferBenefit whose get-only property wraps extra picks benefit icon states keyed by int,
 * storing the caller's dictionary without copying.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class ExtraPicksOfferBenefit : IOfferBenefit
    {
        public IDictionary<int, ExtraPicksBenefitIconState> ExtraPicks { get; }

        public ExtraPicksOfferBenefit(IDictionary<int, ExtraPicksBenefitIconState> extraPicks)
        {
            ExtraPicks = extraPicks;
        }
    }
}
