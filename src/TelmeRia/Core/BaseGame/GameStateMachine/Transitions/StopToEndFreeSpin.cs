/*
 * From the stop state, ends a free-spin round: the current response is neither bonus nor scatter
 * and has no free spins, while the previous one had some. Example: previous count 1, current 0
 * matches. With no previous response, StopToRegularSpin matches instead.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class StopToEndFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToEndFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return !result.IsBonus && !result.IsScatter && result.FreeSpins.Count == 0 && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0;
        }
    }
}
