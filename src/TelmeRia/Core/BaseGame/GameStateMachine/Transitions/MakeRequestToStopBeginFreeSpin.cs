/*
 * After a spin request, leads to the stop state for a round that begins free spins: the response
 * is neither bonus nor scatter and FreeSpins.IsBegin is set. The free-spin count itself is not
 * checked.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class MakeRequestToStopBeginFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public MakeRequestToStopBeginFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            return !result.IsBonus && !result.IsScatter && result.FreeSpins.IsBegin;
        }
    }
}
