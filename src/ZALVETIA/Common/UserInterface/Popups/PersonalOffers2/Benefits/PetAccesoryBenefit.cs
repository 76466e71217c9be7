/*
 * IOfferBenefit whose get-only property holds pet accessory benefit icon states keyed by int. The
 * dictionary passed in is stored directly, not copied.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class PetAccesoryBenefit : IOfferBenefit
    {
        public IDictionary<int, PetAccessoryBenefitIconState> PetAccessoryStates { get; }

        public PetAccesoryBenefit(IDictionary<int, PetAccessoryBenefitIconState> petAccessoryStates)
        {
            PetAccessoryStates = petAccessoryStates;
        }
    }
}
