/*
 * Prize popup contract on the IPopupV3 base. Callers hand it one reward control or two, can set a
 * jackpot amount, and then fire parameterless animation triggers. Tree triggers come in ItemLeft_
 * and ItemRight_ pairs per kind, and benefit triggers in Benefit_ and Benefit1_ pairs. A
 * ShowComplete event and an awaitable grand hide let callers run work after the popup.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Effects.FlyCoins;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Odysseus.ChestPopup;
using Monosyne.Scene.V3.Extensions;
using Monosyne;
using ZALVETIA.Common.UI.UserInterface.Odysseus;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    /// <summary>
    /// Prize popup of the memory board game, able to show ixrolix or two side by side.
    /// </summary>
    public interface IMemoryBoardGamePrizePopup : IPopupV3<Monosyne.Unit>
    {
        event Action ShowComplete;

        ContainerNode FlyCoinsHolder { get; }

        /// <summary>
        /// Single-reward path. SetRewards below is the two-reward path and takes two controls,
        /// icon1 and icon2.
        /// </summary>
        void SetReward(LayoutElementUiControlBase rewardUiControl);

        void SetRewards(LayoutElementUiControlBase icon1, LayoutElementUiControlBase icon2);

        void SetJackpotAmount(double amount);

        /// <summary>
        /// Returns a Task and takes a CancellationToken, so callers can await the hide and also
        /// request that it stop.
        /// </summary>
        Task GrandPopupHideAsync(CancellationToken token);

        // Items view animations
        void Popups_Jackpot();
        void ItemRight_WinMoneyTree();
        void ItemLeft_WinMoneyTree();
        void ItemRight_WinJackpotTree();
        void ItemLeft_WinJackpotTree();
        void ItemRight_WinSmall();
        void ItemLeft_WinSmall();
        void ItemRight_WinBenefitTree();
        /// <summary>
        /// Benefit1_ and Benefit_ names are interleaved rather than grouped. Member order has no
        /// effect on an interface, so find both names when looking for a benefit's triggers.
        /// </summary>
        void Benefit1_DoubleXP();
        void ItemLeft_WinBenefitTree();
        void Benefit_DoubleXP();
        void Benefit1_TripleXP();
        void Benefit_TripleXP();
        void Benefit1_QuadXP();
        void Benefit_QuadXP();
        void Benefit_BenefitGiftX2();
        void Benefit1_BenefitGiftX2();
        void Benefit_BenefitGiftX3();
        void Benefit1_BenefitGiftX3();
        void Benefit1_CashBack();
        void Benefit_CashBack();
        void Benefit1_MegaBonus();
        void Benefit_MegaBonus();
        void Benefit1_ExpressLobbyBonus();
        void Benefit_ExpressLobbyBonus();
        void Benefit_BoostMode();
        void Benefit1_BoostMode();
        void ItemRight_WinWaterTree();
        void ItemLeft_WinWaterTree();
        void ItemRight_WinPickCrown();
        void ItemLeft_WinPickCrown();
        void Benefit1_BoardPrize();
        void Benefit_BoardPrize();

        /// <summary>
        /// Read-only flag that a caller can test before calling the triggers.
        /// </summary>
        bool IsDisposed { get; }

        void Benefit_BenefitUltraBoost();
        void Benefit1_BenefitUltraBoost();

        //Tree animatinos for Board 3
        void ItemRight_WinRewardsTree();
        /// <summary>
        /// The RewardsTree pair mirrors the other tree pairs, with one trigger per side.
        /// </summary>
        void ItemLeft_WinRewardsTree();
    }
}
