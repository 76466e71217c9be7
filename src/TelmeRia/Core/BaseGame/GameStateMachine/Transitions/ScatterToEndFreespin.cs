/*
 * From the scatter state, ends a free-spin round when the current response is not a bonus, the
 * previous one had free spins and the current one has none. Example: previous count 1, current 0
 * matches. No previous response does not.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class ScatterToEndFreespin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public ScatterToEndFreespin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return !result.IsBonus && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 && result.FreeSpins.Count == 0;
        }
    }
}
