/*
 * Switches a reward icon between a given benefit state and its default state.
 */
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2
{
    public interface IPoRewardIconStateBehavior
    {
        void ShowBenefitState(IBenefitIconState benefitState);

        void ShowDefaultState();
    }
}
