/*
 * From the init state, starts a free-spin round when the response is not a bonus and has free
 * spins marked as beginning. InitToFreeSpinRecovery uses the same test with IsBegin false, so the
 * two never both match.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class InitToBeginFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public InitToBeginFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return result.FreeSpins.Count > 0 && !result.IsBonus && result.FreeSpins.IsBegin;
        }
    }
}
