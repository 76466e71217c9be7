/*
 * Slot112 scatter bonus. When the scatter state is entered and the spin's minigameId is one of the
 * bonus ids, it runs the bonus and writes its win into the current stop response. It then sends a
 * Win event and resumes the game state machine. Cancellation is swallowed, and in that case Resume
 * is never called here.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ScatterGame;
using Slots.Common.API.Model.Machine;
using Slots.Common.Components;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot112.ScatterPay
{
    internal class Slot112ScatterPayComponent : ScatterBonusComponent
    {
        public Slot112ScatterPayComponent(Components.ProgressPanel.ISlotBonus scatterBonus)
            : base(scatterBonus)
        {
        }

        protected override void ProcessResult(Components.ProgressPanel.ProgressBonusResult result)
        {
            // ProceedEvaluation comes from the spin, and both CollapsingWinAmount and WinAmount
            // are set to the bonus win.
            GameStateMachine.Stop.CurrentResponse.ProceedEvaluation = SpinResult.proceedEvaluation;
            GameStateMachine.Stop.CurrentResponse.CollapsingWinAmount = result.Win;
            GameStateMachine.Stop.CurrentResponse.WinAmount = result.Win;
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(result.Win));
        }

        protected override async void ScatterOnEntered()
        {
            try
            {
                // For an id this bonus does not handle, the method returns without resuming the
                // state machine.
                if (!_scatterBonus.BonusIds.Contains(SpinResult.minigameId))
                    return;

                ProcessResult(await _scatterBonus.Run(SpinResult));
                // Resume runs only after ProcessResult has stored the win, and a cancelled Run
                // skips both.
                GameStateMachine.Resume();
            }
            catch (TaskCanceledException)
            {
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
