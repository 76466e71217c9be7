/*
 * Controller for a coin-purchase line, exposing its node and radio button item, buy and tooltip
 * events, and setters for amount, price and multiplier.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.Collectibles.Models;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons;
using ZALVETIA.Common.UserInterface.Popups.Buy.Coins;
using ZALVETIA.Common.UserInterface.Widgets.RadioButton;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Palace;
using Slots.Common.API.Model.SkuData;
using Slots.Common.Crafting.Models;

using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using ZALVETIA.Common.UI.Model.PromotionWheel;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins
{
    public interface IBuyCoinsSingleLineController
    {
        event Action BuyButtonClicked;

        event Action IconsTooltipClicked;

        AbstractNode LineControl { get; }

        /// <summary>
        /// The radio button item is typed on int.
        /// </summary>
        RadioButtonItem<int> RadioButtonItem { get; }

        /// <summary>
        /// Sets up the benefit icons in a single call. It takes a cap on icon count, feature flags
        /// and status points, chest and box benefit info, three icon templates and per-benefit SKU
        /// data. It also takes a joker chest type string, an animator and a golden wheel flag.
        /// Every argument is positional, so adding one changes every caller.
        /// </summary>
        Task InitializeIconsContainerAsync(int maxIconsCount, bool mgapEnabled, 
            bool vaultPromocodeEnabled, int statusPoints, ChestBenefitInfo chestBenefitInfo,
            BoxBenefitInfo boxBenefitInfo, ScapesBoxBenefitInfo scapesBoxBenefitInfo, 
            IReadOnlyList<BenefitIconType> benefitIconTemplate, IReadOnlyList<BenefitIconType> bundleIconTemplate, 
            IReadOnlyList<BenefitIconType> bundleIconTemplateChests, XpMultiplierSkuData xpMultiplierData, 
            MegaBonusSkuData megaBonusData, DoubleCoinsGiftSkuData doubleCoinsGiftData, 
            ExtraPicksSkuData extraPicks, SkipMissionCardSkuData skipMissionCardData, 
            TreatPointsSkuData treatPointsSkuData, StampCardBenefitIndication stampCardBenefit,
            CraftingJokerBoxSkuData craftingJokerBoxData, ExpressSuperBonusSkuData expressSuperBonusData, 
            IPromotionWheelBenefitInfo promotionWheelBenefitInfo, ExternalBonusGameSkuData externalBonusGameData,
            CashbackSkuData cashbackSkuData, string jokerChestType, bool luckyScratchEnabled,
            IExtraFeaturesBenefitAnimator animator, bool goldenWheelReward);

        void SetMultiplier(long multiplier);

        /// <summary>
        /// The token comes first and twoLines defaults to false, so SetLinesMode(token) is the same
        /// call as passing twoLines false.
        /// </summary>
        void SetLinesMode(CancellationToken token, bool twoLines = false);

        /// <summary>
        /// withAnimation and xAnimation are independent flags, so either can be set alone.
        /// </summary>
        void SetAmount(double amount, bool withAnimation, bool xAnimation);

        void SetAmountWithDiscount(double amountWithDiscount);

        void SetPrice(double cost, bool withAnimation);

        Task InitializeControl(CancellationToken cancellationToken);
    }
}
