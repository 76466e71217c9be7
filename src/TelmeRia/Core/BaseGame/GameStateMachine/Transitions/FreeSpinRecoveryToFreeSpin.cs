/*
 * Resumes free spins after recovery whenever the response has a positive free-spin count. It then
 * sends a SpinEvent to the root after finishing, so the next free spin begins without waiting for
 * input.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class FreeSpinRecoveryToFreeSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public FreeSpinRecoveryToFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override void RepostEvent()
        {
            SourceState.Root.SendEvent(new SpinEvent());
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.FreeSpins.Count > 0;;
        }
    }
}
