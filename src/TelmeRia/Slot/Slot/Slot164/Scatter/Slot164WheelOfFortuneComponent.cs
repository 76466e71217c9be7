/*
 * Runs the wheel-of-fortune bonus when the scatter state is entered. Initialize caches the reel
 * engines from the multi-engine environment and passes the environment to the bonus, so it must
 * run before any scatter is processed. On entry, only a spin whose minigame id is one of the bonus
 * ids and whose free-spin mode id is -1 opens the wheel. The wheel is shown and run, animations
 * stop on active engines and the bonus-finished message is sent. The reel count derived from the
 * won scatter id is then written into the first active game zone before the result is processed.
 */
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using Slots.Common;
using MultiEngineMachineEnvironment = TelmeRia.Shared.Slot.MultiEngine.MultiEngineMachineEnvironment;
using OperationCanceledException = System.OperationCanceledException;

namespace TelmeRia.Slot.Slot.Slot164.Scatter
{
    internal class Slot164WheelOfFortuneComponent : FreeSpinsOrMinigameScatterComponent
    {
        private readonly Slot164WheelOfFortuneBonus _bonus;
        private ReelEngine[] _reelEngines;

        public Slot164WheelOfFortuneComponent(Slot164WheelOfFortuneBonus scatterBonus) : base(scatterBonus)
        {
            _bonus = scatterBonus;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The cast throws if the environment is not a multi-engine one. ToArray keeps a
            // snapshot of the engines taken at initialization.
            _reelEngines = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines.ToArray();
            _bonus.InitializeData(MachineEnvironment);
        }

        protected override async void ScatterOnEntered()
        {
            if (!_bonus.BonusIds.Contains(SpinResult.minigameId))
            {
                return;
            }

            // Any free-spin mode id other than -1 returns before the wheel is shown.
            if (SpinResult.freeSpinModeId != -1)
            {
                return;
            }

            var result = await ProcessWheelAsync();
            // The result is null when the wheel was cancelled, because the cancellation exception
            // is swallowed, so no win is processed.
            if (result != null)
            {
                ProcessWinResult(result);
            }
        }

        private async Task<ProgressBonusResult> ProcessWheelAsync()
        {
            ProgressBonusResult result = null;

            try
            {
                // This send is not awaited, so showing the wheel starts without waiting for its
                // handlers.
                MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();

                await _bonus.ShowAsync();
                result = await _bonus.Run(SpinResult);

                // Inactive engines are skipped, and only engines used in the current mode have
                // their animations stopped.
                foreach (var engine in _reelEngines.Where(engine => engine.Active))
                {
                    engine.StopAllAnimations();
                }

                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.BonusFinished>();
            }
            catch (OperationCanceledException)
            {
            }

            return result;
        }

        private void ProcessWinResult(ProgressBonusResult result)
        {
            // Zone 0 is overwritten before ProcessResult, so the result is processed with the reel
            // count that belongs to the won scatter id.
            GameStateMachine.Scatter.CurrentResponse.ActiveGameZones[0] = Slot164Helper.CalculateReelsAmountByScatterId(result.ScatterInfo.Id);
            ProcessResult(result);
        }
    }
}
