/*
 * Leaves the begin-free-spin state when the response still carries free spins. After finishing, it
 * starts the next spin on its own instead of reposting the response.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class BeginFreeSpinToFreeSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BeginFreeSpinToFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            // This runs after the transition finishes and replaces the default response repost, so
            // a spin request follows without user input.
            SourceState.Root.SendEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.FreeSpins.Count > 0;
        }
    }
}
