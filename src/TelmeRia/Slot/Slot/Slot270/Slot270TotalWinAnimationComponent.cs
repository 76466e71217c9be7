/*
 * Replaces the base total-win animation with an empty Run and exposes an action that starts the
 * free-spins total-win digit animation, which callers put into their own sequences.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270TotalWinAnimationComponent : TotalWinAnimationComponentNew
    {
        private readonly IStageHolder _stageHolder;
        
        public Slot270TotalWinAnimationComponent(IFooterWithTotalWin footer, IFooterFreeSpinsTotalWinController totalWinController, IStageHolder stageHolder)
        : base(footer, totalWinController)
        {
            _stageHolder = stageHolder;
        }

        /// <summary>
        /// With this empty body, the total-win digits only animate through GetUpdateTotalWinAction.
        /// </summary>
        public override void Run(Awaiter<bool> awaiter)
        {
        }
        
        public AbstractIntervalAction GetUpdateTotalWinAction()
        {
            // Outside regular free spins this returns a zero-length empty action, so it can still
            // be put into a sequence.
            if (!_slotState.IsRegularFreespins)
            {
                return new EmptyIntervalAction(0);
            }

            // The response is captured when the action is built, not when it runs.
            var response = LastResponse;

            return new FuncIntervalAction(() =>
            {
                // If the current stage is cancelled by the time the action runs, no animation
                // starts.
                if (_stageHolder.CurrentStage.StageCancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // Animates when either the spin won something or the free-spins minimal win is
                // positive, for example a win of 0 with a minimal win of 5.
                if (response.WinAmount > 0 || response.FreeSpinsMinimalWin > 0)
                {
                    _totalWinController.StartDigitAnimation(FreeSpinsAmount);
                }
            }, true);
        }
    }
}
