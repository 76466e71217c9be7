/*
 * Response transition into the silent re-spin from the scatter state. It fires whenever the
 * response has ProceedEvaluation set.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot112.Transitions
{
    internal class ScatterToSilentRespin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public ScatterToSilentRespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(
            targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // Unlike InitToSilentRespin, this test does not check for progressive mini-games.
            return re.Response.ProceedEvaluation;
        }
    }
}
