/*
 * From the stop state, continues a free-spin round already under way. After finishing, it sends a
 * SpinEvent so the next free spin is requested automatically.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class StopToFreeSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            SourceState.Root.SendEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // IsBegin false separates this from StopToBeginFreeSpin, which takes a beginning round
            // instead.
            return !result.IsBonus && !result.IsScatter && result.FreeSpins.Count > 0 && !result.FreeSpins.IsBegin;
        }
    }
}
