/*
 * After a spin request, leads to the regular-spin stop state when the current response is neither
 * bonus nor scatter and neither it nor the previous one has free spins.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions
{
    public class MakeRequestToStopRegularSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public MakeRequestToStopRegularSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            var result = re.Response;
            // This compares a nullable int, so a null previous response yields false here rather
            // than counting as zero.
            return !result.IsBonus && !result.IsScatter && result.FreeSpins.Count == 0 &&
                   PreviousResponse?.FreeSpins.Count == 0;
        }
    }
}
