/*
 * Recovers into respins at init when the restored response still has respins to play.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot.Transitions;
using JetBrains.Annotations;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot252.Transitions
{
    internal class Slot252InitToRespinsRecoveryTransition<TResponse> : InitToRespinsRecovery<TResponse>
        where TResponse : SpinResponse
    {
        public Slot252InitToRespinsRecoveryTransition([NotNull] AbstractState targetState,
            [NotNull] ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            // A count of 0 or less keeps the machine off this transition; any positive ReSpinCount
            // takes it.
            return response.Response.ReSpinCount > 0;
        }
    }
}
