/*
 * Runs every spin's bonus as the in-game wheel through the base InGameStartBonusComponent.
 * StartBonusAsync first plays the bonus icon animation and awaits it, then lets the base start the
 * bonus. ProcessInGameBonusAsync folds the controller's result into the last spin response and,
 * during free spins, into the footer's total win.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.StartBonus;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.ScatterPay;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// Every slot 221 bonus is the in-game wheel: the bonus icons the reels show play their animation
    /// first, the wheel levels run, their coins go into the spin's win (and into the free spins total
    /// when the bonus came during free spins) and their free spins replace the spin's count; the slot
    /// then waits AfterBonusDelay before it resumes.
    /// </summary>
    public class Slot221StartBonusComponent : InGameStartBonusComponent<Slot221BonusResult>
    {
        private readonly ISlot221BonusConfig _config;
        private readonly ISlot221CashIconAnimationController _bonusIconsAnimationController;
        private readonly IFooterFreeSpinsTotalWinController _freeSpinsTotalWinController;
        private readonly ISpinStopFooter _footer;
        private readonly IConditionProvider _conditionProvider;

        public Slot221StartBonusComponent(InGameBonusControllerBase<Slot221BonusResult> bonusController, ISlot221BonusConfig config,
            ISlot221CashIconAnimationController bonusIconsAnimationController, IFooterFreeSpinsTotalWinController freeSpinsTotalWinController,
            ISpinStopFooter footer, IConditionProvider conditionProvider)
            : base(bonusController, false)
        {
            _config = config;
            _bonusIconsAnimationController = bonusIconsAnimationController;
            _freeSpinsTotalWinController = freeSpinsTotalWinController;
            _footer = footer;
            _conditionProvider = conditionProvider;
        }

        /// <summary>
        /// Always true, whatever the response holds.
        /// </summary>
        protected override bool IsInGameBonus(SpinResponse response)
        {
            return true;
        }

        protected override async Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            // A restored bonus reads its icons from the start game response, a live one from the
            // current spin response.
            var response = isRestored ? StartGameResponse : CurrentResponse;
            var bonusIcons = response.FindIcons(_config.BonusIconIds);
            // With no bonus icons on the reels there is no animation, but the bonus still starts.
            if (bonusIcons.Count > 0)
            {
                var model = new Slot221CashIconAnimationModel(bonusIcons, 0, bonusIcons.Count);
                await MachineEnvironment.Game.FramePulse.StartActionAsync(
                    _bonusIconsAnimationController.CreateAnimation(new List<Slot221CashIconAnimationModel> { model }));
            }

            // Reached only after the icon animation has finished, since that action is awaited.
            await base.StartBonusAsync(isRestored, bonusId);
        }

        protected override async Task ProcessInGameBonusAsync(MinigameStartParams startParams)
        {
            var result = await BonusController.ProcessBonusAsync(startParams);

            // Coins add to the spin's win, but free spins overwrite both counts: 5 spins left and
            // 8 from the bonus leave 8, not 13.
            LastResponse.WinAmount += result.WinAmount;
            LastResponse.CurrentFreeSpins = result.FreeSpinsCount;
            LastResponse.TotalFreeSpins = result.FreeSpinsCount;

            // Only during free spins does the running total grow and the footer show it.
            if (_conditionProvider.GetCondition<ICondition>(ConditionConstants.IsFreeSpins).IsSatisfied())
            {
                _freeSpinsTotalWinController.CurrentTotalWin += result.WinAmount;
                _footer.SetTotalWin(_freeSpinsTotalWinController.CurrentTotalWin);
            }

            // Awaited, so the method returns only after AfterBonusDelay has passed.
            await MachineEnvironment.Game.FramePulse.StartActionAsync(new EmptyIntervalAction(_config.AfterBonusDelay));
        }
    }
}
