/*
 * IOfferBenefit exposing Trs benefit icon states keyed by int through TrsPoints, storing the
 * caller's dictionary by reference.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class TrsOfferBenefit : IOfferBenefit
    {
        public IDictionary<int, TrsBenefitIconState> TrsPoints { get; }

        public TrsOfferBenefit(IDictionary<int, TrsBenefitIconState> trsPoints)
        {
            TrsPoints = trsPoints;
        }
    }
}
