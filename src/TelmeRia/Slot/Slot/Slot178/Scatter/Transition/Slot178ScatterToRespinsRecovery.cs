/*
 * Transition to the target state, taken only for a scatter response with a positive respin count
 * and WinType NoWin. That is the marker the scatter selector sets for respin recovery on unlisted
 * mini games.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot178.Scatter.Transition
{
    internal class Slot178ScatterToRespinsRecovery<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public Slot178ScatterToRespinsRecovery(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }
        
        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            // A NoWin response without respins, such as a plain free-spin start, fails the count
            // check.
            return response.Response.IsScatter
                   && response.Response.ReSpinCount > 0
                   && response.Response.WinType == ExtraWinType.NoWin;
        }
    }
}
