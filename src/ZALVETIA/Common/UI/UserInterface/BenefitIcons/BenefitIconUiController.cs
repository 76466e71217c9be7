/*
 * Builds payment-page benefit icons. Each public method gets a content control for one benefit
 * type from the benefit icon factory and passes it to GetIconControlInternalAsync. That helper
 * creates a PaymentPageBenefitIconControl wrapper, sets the wrapper's state and then its content,
 * and returns the wrapper rather than the content. Most methods pass the factory task unawaited,
 * so the content loads while the wrapper is created. The stamp card, extra features, promotion
 * wheel, treat points and golden wheel methods await the content first, some so they can call Init
 * on it, and then wrap it again with Task.FromResult.
 */
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Factory;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Icons;
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;
using Slots.Common.Screen;
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons {
	public class BenefitIconUiController : IBenefitIconUiController {

		/// <summary>
		/// Creates the PaymentPageBenefitIconControl wrapper that every method returns.
		/// </summary>
		protected readonly IUiControlFactory UiControlFactory;
		/// <summary>
		/// Supplies the content control for a benefit. Every call in this class passes a benefit
		/// type, a type-specific number, BenefitIconUiControlSize.Default and a trailing 0.
		/// </summary>
		protected readonly IBenefitIconsUiControlFactory BenefitIconsUiControlFactory;

		public BenefitIconUiController(IUiControlFactory uiControlFactory, IBenefitIconsUiControlFactory benefitIconsUiControlFactory) {
			UiControlFactory = uiControlFactory;
			BenefitIconsUiControlFactory = benefitIconsUiControlFactory;
		}

		/// <summary>
		/// Shared path for every public method. The content task has already started when this
		/// runs, so the wrapper is created while the content loads. The wrapper is awaited first
		/// and then the content. Both callbacks run only after both awaits succeed, so a failed
		/// load skips them and the exception goes to the caller. State is always applied before
		/// content.
		/// </summary>
		private async Task<UiControl> GetIconControlInternalAsync(Task<UiControl> getUiControlTask, Action<PaymentPageBenefitIconControl> initializeIconState, 
		                                                          Action<PaymentPageBenefitIconControl, UiControl> initializeIconContent) {
			PaymentPageBenefitIconControl ppIconUiControl = await UiControlFactory.CreateAndInitializeAsync<PaymentPageBenefitIconControl>();
			UiControl uiControl = await getUiControlTask;

			initializeIconState(ppIconUiControl);
			initializeIconContent(ppIconUiControl, uiControl);
			// The caller gets the wrapper, not the content, and reaches the content only through
			// the wrapper.
			return ppIconUiControl;
		}

		public async Task<UiControl> GetCommonIconControlAsync(BenefitIconType iconType) {
			// A type argument of 0 selects the default variant for iconType. The same iconType
			// sets the state, and the content is attached as a common icon.
			return await GetIconControlInternalAsync(BenefitIconsUiControlFactory.GetBenefitIconUiControl(iconType, 0, BenefitIconUiControlSize.Default, 0),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(iconType);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetCommonIcon(benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetChestIconControlAsync(int chestType, int chestRareness, int chestItemsCount) {
			// chestType selects the content variant, but the factory is always asked for
			// BenefitIconType.Chest. Only the state can become a joker type. For example,
			// chestType 25 loads Chest content with the JokerChest state.
			return await GetIconControlInternalAsync(BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.Chest, chestType, BenefitIconUiControlSize.Default, 0),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(GetIconTypeForChest(chestType));
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetChestIcon(chestType, chestRareness, chestItemsCount, benefitUiControl);
				}
			);
		}

		/// <summary>
		/// Maps the two chest type values 25 and 50 to their joker icon types. Any other value,
		/// including 0 or a negative number, falls back to Chest.
		/// </summary>
		private BenefitIconType GetIconTypeForChest(int chestType) {
			if(chestType == 25) {
				return BenefitIconType.JokerChest;
			}
			if(chestType == 50) {
				return BenefitIconType.GoldenJokerChest;
			}
			return BenefitIconType.Chest;
		}

		public async Task<UiControl> GetBoxIconControlAsync(int boxType, int boxRareness, int boxItemsCount, int boxItemsTotalCount) {
			// boxType only selects the content variant. Rareness and both item counts go to the
			// wrapper.
			return await GetIconControlInternalAsync(BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.CraftingBox, boxType, BenefitIconUiControlSize.Default, 0),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.CraftingBox);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetCraftBoxIcon(boxRareness, boxItemsCount, boxItemsTotalCount, benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetScapesBoxIconControlAsync(int type, int minValue) {
			// type only selects the content variant, and minValue reaches only the wrapper.
			return await GetIconControlInternalAsync(BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.PalaceScapesBox, type, BenefitIconUiControlSize.Default, 0),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.PalaceScapesBox);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetScapesBoxBoxIcon(minValue, benefitUiControl);
				}
			);
		}


		public async Task<UiControl> GetSkipMissionCardIconControlAsync(int cardAmount) {
			// cardAmount never reaches the factory. The default content variant is loaded and the
			// amount is set on the wrapper.
			return await GetIconControlInternalAsync(BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.SkipMissionCard, 0, BenefitIconUiControlSize.Default, 0),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.SkipMissionCard);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetSkipMissionCardIcon(cardAmount, benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetStatusPointsIconControlAsync(int statusPoints) {
			return await GetIconControlInternalAsync(BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.StatusPoints, 0, BenefitIconUiControlSize.Default, 0), 
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.StatusPoints);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetStatusPointsIcon(statusPoints, benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetXpMultiplierIconControlAsync(int multiplier) {
			// multiplier is used three times: as the content variant, for the XP state and for the
			// icon content. For example, 2 loads variant 2 and sets the state and content for 2.
			return await GetIconControlInternalAsync(BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.XpMultiplier, multiplier, BenefitIconUiControlSize.Default, 0),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetXpIconState(multiplier);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetXpMultiplierIcon(multiplier, benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetExtraPicksIconControlAsync(int picksAmount) {
			var gettingSpriteTask = BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.ExtraPicks, 0, BenefitIconUiControlSize.Default, 0);
			return await GetIconControlInternalAsync(gettingSpriteTask,
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					// Uses a dedicated state method instead of SetIconState.
					ppIconUiControl.IconsStates_ExtraPicks();
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetExtraPicksIcon(picksAmount, benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetStampCardIconControlAsync(StampCardBenefitStatus status) {
			// The content is awaited up front because Init must run on it before it is wrapped. As
			// a result, the wrapper is created only after the content has loaded.
			var uiControl = await BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.StampCard, 0, BenefitIconUiControlSize.Default, 0);
			// If the factory returns another control type, Init is skipped and that control is
			// still wrapped as it is.
			if(uiControl is StampCardBenefitUiControl stampUiControl) {
				stampUiControl.Init(status);
			}
			// Task.FromResult wraps the already loaded control so the shared helper can be reused.
			// The helper's await on it completes at once.
			return await GetIconControlInternalAsync(Task.FromResult(uiControl),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.StampCard);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetCommonIcon(benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetExtraFeaturesControlAsync(ExtraFeaturesBenefitParameters parameters) {
			var gettingSpriteTask = await BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.ExtraFeatures, 0, BenefitIconUiControlSize.Default, 0);
			// Same pattern as the stamp card: only an ExtraFeaturesBenefitUiControl receives the
			// parameters.
			if(gettingSpriteTask is ExtraFeaturesBenefitUiControl efUiControl) {
				efUiControl.Init(parameters);
			}
			return await GetIconControlInternalAsync(Task.FromResult(gettingSpriteTask),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.ExtraFeatures);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetCommonIcon(benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetPromotionWheelIconControlAsync(ZALVETIA.Common.UI.Model.PromotionWheel.IPromotionWheelBenefitInfo info) {
			var uiControl = await BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.PromotionWheel, 0, BenefitIconUiControlSize.Default, 0);
			// Only a PromotionWheelBenefitIconUiControl receives info; any other control is
			// wrapped without it.
			if(uiControl is PromotionWheelBenefitIconUiControl pfwUiControl) {
				pfwUiControl.Init(info);
			}
			return await GetIconControlInternalAsync(Task.FromResult(uiControl),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.PromotionWheel);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetCommonIcon(benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetTreatPointsIconControlAsync(long amount) {
			// No Init runs here, so awaiting first only makes loading finish before the wrapper is
			// created.
			var uiControl = await BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.TreatPoints, 0, BenefitIconUiControlSize.Default, 0);
			return await GetIconControlInternalAsync(Task.FromResult(uiControl),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					// amount affects only the wrapper state. The content is the default treat
					// points variant.
					ppIconUiControl.SetTreatPointsIconState(amount);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetCommonIcon(benefitUiControl);
				}
			);
		}

		public async Task<UiControl> GetGoldenWheelIconControlAsync() {
			var uiControl = await BenefitIconsUiControlFactory.GetBenefitIconUiControl(BenefitIconType.GoldenWheel, 0, BenefitIconUiControlSize.Default, 0);
			return await GetIconControlInternalAsync(Task.FromResult(uiControl),
				(PaymentPageBenefitIconControl ppIconUiControl) => {
					ppIconUiControl.SetIconState(BenefitIconType.GoldenWheel);
				},
				(PaymentPageBenefitIconControl ppIconUiControl, UiControl benefitUiControl) => {
					ppIconUiControl.SetCommonIcon(benefitUiControl);
				}
			);
		}

		/// <summary>
		/// Not async: the helper task is returned directly. The content task comes from the caller
		/// instead of the factory.
		/// </summary>
		public Task<UiControl> GetExternalBonusGameControlAsync(Task<UiControl> dynamicAssetsTask) {
			return GetIconControlInternalAsync(dynamicAssetsTask,
				ppControl => {
					ppControl.SetIconState(BenefitIconType.ExternalBonusGame);
				},
				(ppIconUiControl, benefitUiControl) => {
					ppIconUiControl.SetExternalBonusGameIcon(benefitUiControl);
				}
			);
		}

	}
}
