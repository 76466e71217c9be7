/*
 * Continues a free-spin round already under way from the bonus state. Once finished, it sends a
 * SpinEvent so the next free spin is requested.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BonusToFreeSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusToFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(
            targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            SourceState.Root.SendEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // Requiring IsBegin false makes this disjoint from BonusToBeginFreeSpin. Scatter
            // responses are left to BonusToScatter.
            return !result.IsScatter && result.FreeSpins.Count > 0 && !result.FreeSpins.IsBegin;
        }
    }
}
