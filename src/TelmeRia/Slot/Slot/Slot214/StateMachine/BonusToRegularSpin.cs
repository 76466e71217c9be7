/*
 * Transition that fires only when the response carries no free spins, built on
 * RepostResponseTransition. Slot214GameStateMachine attaches it to the Bonus state, targeting the
 * regular spin state.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;

namespace TelmeRia.Slot.Slot.Slot214.StateMachine
{
    public class BonusToRegularSpin<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public BonusToRegularSpin(Monosyne.Fsm.AbstractState targetState, ResponseHolder<TResponse> responseHolder) :
            base(targetState, responseHolder)
        {
        }
        
        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            return response.Response.FreeSpins.Count == 0;
        }
    }
}
