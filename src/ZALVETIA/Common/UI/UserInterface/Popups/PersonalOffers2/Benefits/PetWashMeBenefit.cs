/*
 * Offer benefit exposing PetWashMe icon states keyed by int through IconStates.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class PetWashMeBenefit : IOfferBenefit
    {

        public IDictionary<int, PetWashMeBenefitIconState> IconStates { get; }

        public PetWashMeBenefit(IDictionary<int, PetWashMeBenefitIconState> iconStates)
        {
            // Assigned by reference, so the caller and this benefit share the same map.
            IconStates = iconStates;
        }
    }
}
