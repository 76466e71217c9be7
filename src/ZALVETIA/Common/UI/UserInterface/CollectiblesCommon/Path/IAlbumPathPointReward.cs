/*
 * Reward point on the album path. It takes write-only steps, coins and multiplier, shows or hides
 * its multiplier badge, marks the reward as received, and sets up and shows its tooltip.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path
{
	public interface IAlbumPathPointReward
	{
		AbstractNode Scene { get; }
		
		int Steps { set; }
		long Coins { set; }
		int Multiplier { set; }

		void ShowMultiplierBadge();
		void HideMultiplierBadge();
		void PointRewardAsReceived();
		void ShowTooltip();
		void InitTooltip();
	}
}
