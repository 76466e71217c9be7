/*
 * Transition that passes when the tested response has IsBonus set. Slot211GameStateMachineBehavior
 * wires it from EndOfFreeSpins to Bonus.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot211.StateMachine
{
    class EndFreeSpinToBonus<TResponse>: ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public EndFreeSpinToBonus(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState,
            responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            return response.Response.IsBonus;
        }
    }
}
