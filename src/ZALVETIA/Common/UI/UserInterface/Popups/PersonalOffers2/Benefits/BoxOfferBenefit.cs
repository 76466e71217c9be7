/*
 * Internal offer benefit that carries crafting icon states keyed by int, holding the caller's
 * dictionary itself rather than a copy.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    internal class BoxOfferBenefit : IOfferBenefit
    {
        

        public IDictionary<int, CraftingBenefitIconState> BoxInfos { get; }

        public BoxOfferBenefit(IDictionary<int, CraftingBenefitIconState> info)
        {
            // No null check is made, so a null dictionary is stored as is.
            BoxInfos = info;
        }
    }
}
