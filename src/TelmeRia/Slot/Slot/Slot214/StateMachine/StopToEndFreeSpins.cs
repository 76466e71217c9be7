/*
 * Transition from Stop to the end of free spins. It fires when the response is a bonus, not a
 * scatter, has no free spins, and the previous response had some. A bonus response with 0 free
 * spins after one with 1 triggers it; after one with 0 it does not.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;

namespace TelmeRia.Slot.Slot.Slot214.StateMachine
{
    public class StopToEndFreeSpins<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToEndFreeSpins(Monosyne.Fsm.AbstractState targetState, ResponseHolder<TResponse> responseHolder) :
            base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            return !response.Response.IsScatter && response.Response.IsBonus &&
                   response.Response.FreeSpins.Count == 0 && PreviousResponse.FreeSpins.Count > 0;
        }
    }
}
