/*
 * IOfferBenefit exposing skip mission card icon states keyed by int through SkipCardAmount, with
 * the given dictionary stored by reference.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class SkipMissionCardOfferBenefit : IOfferBenefit
    {
        public IDictionary<int, SkipMIssionCardBenefitIconState> SkipCardAmount { get; }

        public SkipMissionCardOfferBenefit(IDictionary<int, SkipMIssionCardBenefitIconState> skipCardAmount)
        {
            SkipCardAmount = skipCardAmount;
        }
    }
}
