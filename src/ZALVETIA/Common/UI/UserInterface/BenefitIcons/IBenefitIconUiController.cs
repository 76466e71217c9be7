/*
 * Declares how benefit icon controls are produced asynchronously, with one method per benefit
 * kind. Each method takes only the values that kind shows, such as counts, rareness, multipliers,
 * amounts, a status or a parameter object. Every method returns a Task of UiControl, so callers
 * await the control before adding it to a scene. Treat points take a long amount, while the other
 * numeric inputs are int.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.PromotionWheel;
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons
{
	public interface IBenefitIconUiController
	{
		Task<UiControl> GetCommonIconControlAsync(BenefitIconType iconType);
		Task<UiControl> GetChestIconControlAsync(int chestType, int chestRareness, int chestItemsCount);
		Task<UiControl> GetBoxIconControlAsync(int boxType, int boxRareness, int boxItemsCount, int boxItemsTotalCount);
		Task<UiControl> GetScapesBoxIconControlAsync(int type, int minValue);
		Task<UiControl> GetSkipMissionCardIconControlAsync(int cardAmount);
		Task<UiControl> GetStatusPointsIconControlAsync(int statusPoints);
		Task<UiControl> GetXpMultiplierIconControlAsync(int multiplier);
		Task<UiControl> GetExtraPicksIconControlAsync(int picksAmount);
		Task<UiControl> GetStampCardIconControlAsync(StampCardBenefitStatus status);
		Task<UiControl> GetExtraFeaturesControlAsync(ExtraFeaturesBenefitParameters parameters);
		Task<UiControl> GetPromotionWheelIconControlAsync(IPromotionWheelBenefitInfo info);
		Task<UiControl> GetTreatPointsIconControlAsync(long amount);
		/// <summary>
		/// Takes a Task rather than a finished control, so a dynamic-assets load can be handed over
		/// without awaiting it first.
		/// </summary>
		Task<UiControl> GetExternalBonusGameControlAsync(Task<UiControl> dynamicAssetsTask);
		Task<UiControl> GetGoldenWheelIconControlAsync();
	}
}
