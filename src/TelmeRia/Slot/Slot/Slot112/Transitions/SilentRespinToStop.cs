/*
 * Response transition from the silent re-spin to stop. It fires once a response no longer has
 * ProceedEvaluation set.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot112.Transitions
{
    internal class SilentRespinToStop<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public SilentRespinToStop(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(
            targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // This test is the exact negation of ScatterToSilentRespin's test.
            return !re.Response.ProceedEvaluation;
        }
    }
}
