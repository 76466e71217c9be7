/*
 * Offer benefit that, unlike the dictionary-based benefits, builds a single stamp card icon state
 * from one status value.
 */
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class StampCardOfferBenefit : IOfferBenefit
    {
        public StampCardBenefitIconState State { get; }

        public StampCardOfferBenefit(StampCardBenefitStatus status)
        {
            // IsEnabled is read from status.Available once here, so it won't follow later changes
            // to Available.
            State = new StampCardBenefitIconState
            {
                IsEnabled = status.Available,
                Status = status
            };
        }
    }
}
