/*
 * Sets up and controls a payment-page tooltip. Initialize takes the tooltip control together with
 * one list per kind of benefit or SKU data. After that, ToolTipClickedActionList holds the click
 * callbacks and HideTooltip closes the tooltip. The lists mix concrete List and IList parameters,
 * and some are only flags or key-value pairs, so each implementation must match them up by
 * position.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.Promocode;
using ZALVETIA.Common.UI.Model.Collectibles.Models;
using ZALVETIA.Common.UI.Model.PromotionWheel;
using ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins;
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using Slots.Common.API.Model.Palace;
using Slots.Common.API.Model.SkuData;
using Slots.Common.Crafting.Models;

namespace ZALVETIA.Common.UI.Model.Payment
{
	public interface ITooltipPaymentPageController
	{
		/// <summary>
		/// All twenty-three arguments are positional, so adding or reordering a parameter changes
		/// every call site and implementation together.
		/// </summary>
		void Initialize(
			List<bool> mgapEnableList,
			List<bool> vcpEnableList,
			List<PromocodeInfo> promocodes,
			List<int> spList,
			IList<ChestBenefitInfo> chestBenefits,
			IList<BoxBenefitInfo> craftBenefits,
			IList<ScapesBoxBenefitInfo> scapesBoxBenefits,
			IList<ExtraPicksSkuData> extraPicks,
			IList<SkipMissionCardSkuData> skipMissionCards,
			GiftsTooltipControl tooltip,
			List<XpMultiplierSkuData> xpMultiplierDataList,
			List<MegaBonusSkuData> megaBonusDataList,
			List<DoubleCoinsGiftSkuData> doubleCoinsGiftDataList,
			List<KeyValuePair<bool, double>> luckyScratchEnabledData,
			List<string> jokerChestTypeList,
			IList<StampCardBenefitIndication> stampCardBenefits,
			IList<TreatPointsSkuData> treatPointsData,
			IList<CraftingJokerBoxSkuData> craftJokerBoxData,
			IList<ExpressSuperBonusSkuData> expressSuperBonusData,
			IList<IPromotionWheelBenefitInfo> promotionWheelBenefitInfos,
			IList<ExternalBonusGameSkuData> externalBonusGameData,
			IList<CashbackSkuData> cashbackSkuData,
			IList<bool> goldenWheelRewards);

		/// <summary>
		/// A mutable List of Action is exposed, so callers can add or remove click handlers
		/// directly through this getter.
		/// </summary>
		List<Action> ToolTipClickedActionList { get; }
		void HideTooltip();
	}
}
