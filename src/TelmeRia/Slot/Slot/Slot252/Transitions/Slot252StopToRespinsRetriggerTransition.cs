/*
 * Detects a respin retrigger at stop: both responses must be in respins and the count must not
 * have dropped.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using JetBrains.Annotations;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot252.Transitions
{
    internal class Slot252StopToRespinsRetriggerTransition<TResponse> : StopToRespins<TResponse>
        where TResponse : SpinResponse
    {
        public Slot252StopToRespinsRetriggerTransition([NotNull] AbstractState targetState,
            [NotNull] ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            // Previous 2, current 3 passes. Equal counts pass too. Previous 3, current 2 fails, as
            // does any previous count of 0.
            return response.Response.ReSpinCount > 0
                   && PreviousResponse.ReSpinCount > 0
                   && !(response.Response.ReSpinCount < PreviousResponse.ReSpinCount);
        }
    }
}
