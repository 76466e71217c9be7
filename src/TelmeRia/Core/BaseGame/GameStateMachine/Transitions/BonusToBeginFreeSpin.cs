/*
 * Leaves the bonus state for the start of a free-spin round. After finishing, it sends a SpinEvent
 * rather than reposting the response.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BonusToBeginFreeSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusToBeginFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            SourceState.Root.SendEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // The response must be a non-scatter with a positive free-spin count marked as
            // beginning. IsBegin is what separates this from BonusToFreeSpin, which tests the same
            // first two conditions.
            return !result.IsScatter && result.FreeSpins.Count > 0 && result.FreeSpins.IsBegin;
        }
    }
}
