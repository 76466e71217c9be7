/*
 * Offer benefit wrapping crafting joker box icon states keyed by int; the get-only property can't
 * be reassigned, but the dictionary it exposes stays mutable.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class CraftingJokerBoxBenefit : IOfferBenefit
    {
        

        public IDictionary<int, CraftingJokerBoxBenefitIconState> BoxInfos { get; }

        public CraftingJokerBoxBenefit(IDictionary<int, CraftingJokerBoxBenefitIconState> info)
        {
            // Stored by reference, so entries the caller adds later show through BoxInfos.
            BoxInfos = info;
        }
    }
}
