/*
 * Property bag given to GetExtraFeaturesControlAsync, which passes it to an
 * ExtraFeaturesBenefitUiControl through Init. It has no logic, so every property keeps its default
 * (null, 0 or false) until the caller sets it.
 */
using ZALVETIA.Common.UI.Model.Collectibles.Models;
using ZALVETIA.Common.UI.Model.PromotionWheel;
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using Slots.Common.API.Model.SkuData;
using Slots.Common.Crafting.Models;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons {
	public class ExtraFeaturesBenefitParameters {
		public IExtraFeaturesBenefitAnimator Animator { get; set; }
		public int LineIndex { get; set; }
		public ChestBenefitInfo ChestBenefitInfo { get; set; }
		public string JokerChestType { get; set; }
		public BoxBenefitInfo CraftingBoxBenefitInfo { get; set; }
		public StampCardBenefitIndication StampCardBenefit { get; set; }
		public int TreatsAmount { get; set; }
		public bool MgapEnabled { get; set; }
		public bool LuckyScratchEnabled { get; set; }
		public CraftingJokerBoxSkuData CraftingJokerBox { get; set; }
		public IPromotionWheelBenefitInfo PromotionWheelBenefitInfo { get; set; }
	}
}
