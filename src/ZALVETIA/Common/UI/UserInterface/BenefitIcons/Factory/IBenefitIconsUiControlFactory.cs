/*
 * Declares an asynchronous factory for benefit icon controls, chosen by icon type, an int type, a
 * size and an extra double value, plus a separate contest icon.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.Factory
{
	public interface IBenefitIconsUiControlFactory
	{
		Task<UiControl> GetBenefitIconUiControl(
			BenefitIconType iconType,
			int type = 0,
			BenefitIconUiControlSize iconSize = BenefitIconUiControlSize.Default,
			double additionalValue = 0);
		Task<UiControl> GetContestIconUiControl();
	}
	
	public enum BenefitIconUiControlSize
	{
		Default,
		Large,
		XLarge
	}
}
