/*
 * Leaves the bonus state for a regular spin when neither the current nor the previous response
 * involves free spins. It reposts the current response after finishing.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BonusToRegularSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusToRegularSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // A null previous response counts as having no free spins, so this and
            // BonusToEndFreeSpin can never both match.
            return !result.IsScatter && (PreviousResponse == null || PreviousResponse.FreeSpins.Count == 0) && result.FreeSpins.Count == 0;
        }
    }
}
