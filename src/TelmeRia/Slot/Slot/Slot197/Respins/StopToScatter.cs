/*
 * Fires the game state machine transition to its target state after a stop, when the spin response
 * carries at least one free spin and is flagged as scatter.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    internal class StopToScatter<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public StopToScatter(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(
            targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            return response.Response.FreeSpins.Count > 0 && response.Response.IsScatter;
        }
    }
}
