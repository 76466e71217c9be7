/*
 * Contract for one tile of the memory board game. It exposes a click event, hidden and active
 * flags, reward setters, a coin value, and two awaitable effects. It also has many parameterless
 * animation triggers grouped by name prefix: Item_ for the tile, Benefit_ for benefit views, and
 * BenefitStatic_ names that mirror each Benefit_ one.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Utils;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
	public interface IMemoryBoardGameItemUiControl
	{
        event Action ItemClicked;

        bool Hidden { get; set; }

        bool Active { get; set; }

        /// <summary>
        /// SetReward and SetStaticReward share one signature, a UiControl for the chest benefit.
        /// They differ only by name, matching the animated and Static trigger pairs below.
        /// </summary>
        void SetReward(UiControl chestBenefit);

        void SetStaticReward(UiControl chestBenefit);

        void SetCoinsValue(double coins);

        /// <summary>
        /// Takes an Action named animAction and returns a Task, so the caller supplies the action
        /// and can await the outcome.
        /// </summary>
        Task WaitBenefitAnimByEventAsync(Action animAction);

        /// <summary>
        /// The CancellationToken lets the caller request that the awaited effect stop early.
        /// </summary>
        Task ShowEffectAsync(CancellationToken token);

        // Just behavior animations
        void Item_Default();
        void Item_AnimGrow();
        void Item_Up();
        void Item_WinSmall();
        void Item_WinSmallStatic();
        void Item_WinWaterTree();
        void Item_WinWaterTreeStatic();
        void Item_WinBoostMode();
        void Item_WinBoostModeStatic();
        void Item_WinJackpotTree();
        void Item_WinJackpotTreeStatic();
        void Item_WinMoneyTree();
        void Item_WinMoneyTreeStatic();
        void Item_WinPickCrown();
        void Item_WinPickCrownStatic();
        void Benefit_BenefitBoostMode();
        void Benefit_DoubleXP();
        void Benefit_TripleXP();
        void Benefit_MegaBonus();
        void Benefit_BenefitExpressLobbyBonus();
        void Benefit_BoardPrize();
        void Benefit_BenefitGiftX2();
        void Benefit_BenefitGiftX3();
        void Benefit_QuadXP();
        void Benefit_CashBack();
        void BenefitStatic_BenefitBoostMode();
        void BenefitStatic_DoubleXP();
        void BenefitStatic_TripleXP();
        void BenefitStatic_MegaBonus();
        void BenefitStatic_BenefitExpressLobbyBonus();
        void BenefitStatic_BoardPrize();
        void BenefitStatic_BenefitGiftX2();
        void BenefitStatic_BenefitGiftX3();
        void BenefitStatic_QuadXP();
        void BenefitStatic_CashBack();

        /// <summary>
        /// The UltraBoost pair is declared apart from the other benefit triggers but follows the
        /// same Benefit_ and BenefitStatic_ naming.
        /// </summary>
        void BenefitStatic_BenefitUltraBoost();
        void Benefit_BenefitUltraBoost();

        //Tree animations for Board 3
        void Item_WinRewardsTree();
        void Item_RewardsTreeStatic();
    }
}
