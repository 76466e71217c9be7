/*
 * Tooltip component built on the Slot171 one. At start it shows only when the current response has
 * no free spins and no respins. When the state machine supports respins, it also re-enables the
 * tooltip on entering EndOfRespins. Unsubscribe removes that handler before the base unsubscribes.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot171.BreakingTiles;

namespace TelmeRia.Slot.Slot.Slot214
{
    internal class Slot214TooltipComponent : Slot171TooltipComponent
    {
        protected override bool ShowOnStartCondition => 
            GameStateMachine.Stop.CurrentResponse.FreeSpins.Count == 0 &&
            GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0;

        public override void Subscribe()
        {
            base.Subscribe();

            // Only respin-capable state machines expose EndOfRespins; with any other machine, only
            // the base subscriptions apply.
            if (GameStateMachine is IRespinsStateMachine<SpinResponse> respinsStateMachine)
            {
                respinsStateMachine.EndOfRespins.Entered += EnableTooltip;
            }
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                if (GameStateMachine is IRespinsStateMachine<SpinResponse> respinsStateMachine)
                {
                    respinsStateMachine.EndOfRespins.Entered -= EnableTooltip;
                }
            }

            base.Unsubscribe();
        }
    }
}
