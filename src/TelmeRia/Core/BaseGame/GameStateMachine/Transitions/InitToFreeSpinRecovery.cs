/*
 * From the init state, resumes a free-spin round already under way: the response has free spins,
 * is not a bonus and is not marked as beginning. Example: count 3 with IsBegin false matches here,
 * not InitToBeginFreeSpin.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class InitToFreeSpinRecovery<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public InitToFreeSpinRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return result.FreeSpins.Count > 0 && !result.IsBonus && !result.FreeSpins.IsBegin;
        }
    }
}
