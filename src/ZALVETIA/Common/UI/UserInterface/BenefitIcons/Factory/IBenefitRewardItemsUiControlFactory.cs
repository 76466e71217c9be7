/*
 * Builds layout elements for reward rows asynchronously: a plus separator, and one icon per
 * RewardInfo that defaults to a multi-reward, light-colour look.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.Reward;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.Factory
{
	public interface IBenefitRewardItemsUiControlFactory
	{
		Task<LayoutElementUiControl> GetPlusRewardSeparator();
		Task<LayoutElementUiControl> GetBenefitIconUiControl(
			RewardInfo rewardInfo, 
            bool isSingleReward = false, 
            RewardColorMode colorMode = RewardColorMode.Light);
	}
}
