/*
 * Moves the game state machine from idle to the given target state when a response event carries a
 * spin response flagged as bonus.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot135.Transitions
{
    public class IdleToBonus<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public IdleToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        /// <summary>
        /// Only IsBonus decides; no other response field is checked.
        /// </summary>
        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            return re.Response.IsBonus;
        }
    }
}
