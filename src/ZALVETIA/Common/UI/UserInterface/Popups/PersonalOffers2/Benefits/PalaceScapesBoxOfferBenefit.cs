/*
 * Offer benefit carrying palace scapes box icon states keyed by int, exposed as ScapesBoxInfos.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class PalaceScapesBoxOfferBenefit : IOfferBenefit
    {

        public IDictionary<int, PalaceScapesBoxBenefitIconState> ScapesBoxInfos { get; }

        public PalaceScapesBoxOfferBenefit(IDictionary<int, PalaceScapesBoxBenefitIconState> info)
        {
            // The caller's dictionary is stored directly, with no copy or check.
            ScapesBoxInfos = info;
        }
    }
}
