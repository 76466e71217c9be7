/*
 * IOfferBenefit whose get-only property holds Mgap benefit icon states keyed by int, keeping the
 * caller's dictionary reference.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class MgapOfferBenefit : IOfferBenefit
    {
        public IDictionary<int, MgapBenefitIconState> MgapStates { get; }

        public MgapOfferBenefit(IDictionary<int, MgapBenefitIconState> mgapStates)
        {
            MgapStates = mgapStates;
        }
    }
}
