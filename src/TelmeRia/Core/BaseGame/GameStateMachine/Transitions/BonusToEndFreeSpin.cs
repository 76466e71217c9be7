/*
 * Leaves the bonus state for the end of a free-spin round.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BonusToEndFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusToEndFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // Detects the last free spin by comparing snapshots: the previous response had free
            // spins and the current one has none. Example: previous count 1, current 0, no scatter
            // gives true. A null previous response gives false.
            return !result.IsScatter && PreviousResponse != null && PreviousResponse.FreeSpins.Count > 0 && result.FreeSpins.Count == 0;;
        }
    }
}
