/*
 * Offer benefit wrapping treat points icon states keyed by int, set once at construction.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class TreatPointsBenefit : IOfferBenefit
    {

        public IDictionary<int, TreatPointsBenefitIconState> TreatPoints { get; }

        public TreatPointsBenefit(IDictionary<int, TreatPointsBenefitIconState> treatPoints)
        {
            // The dictionary is held as passed, with no copy and no null check.
            TreatPoints = treatPoints;
        }
    }
}
