/*
 * IOfferBenefit whose get-only property carries express super bonus icon states keyed by int. The
 * dictionary is stored by reference, so later changes to the caller's dictionary remain visible.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class ExpressSuperBonusBenefit : IOfferBenefit
    {
        public IDictionary<int, ExpressSuperBonusBenefitIconState> ExpressSuperBonusStates { get; }

        public ExpressSuperBonusBenefit(IDictionary<int, ExpressSuperBonusBenefitIconState> expressSuperBonusStates)
        {
            ExpressSuperBonusStates = expressSuperBonusStates;
        }
    }
}
