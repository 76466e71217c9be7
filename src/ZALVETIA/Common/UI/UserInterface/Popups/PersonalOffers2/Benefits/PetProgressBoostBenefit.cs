/*
 * Offer benefit that wraps pet progress boost icon states keyed by int, assigned once by the
 * constructor.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class PetProgressBoostBenefit : IOfferBenefit
    {

        public IDictionary<int, PetProgressBoostBenefitIconState> PetProgressBoost { get; }

        public PetProgressBoostBenefit(IDictionary<int, PetProgressBoostBenefitIconState> petProgressBoost)
        {
            // Stored by reference; an empty dictionary is kept as an empty benefit rather than
            // rejected.
            PetProgressBoost = petProgressBoost;
        }
    }
}
