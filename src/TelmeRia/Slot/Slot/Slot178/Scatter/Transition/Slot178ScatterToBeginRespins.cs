/*
 * Transition to the target state, taken only for a scatter response with a positive respin count
 * and WinType NewRespins. That is the marker the scatter selector writes when respins start for a
 * listed mini game.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot178.Scatter.Transition
{
    internal class Slot178ScatterToBeginRespins<TResponse> : ResponseTransition<TResponse>
        where TResponse : SpinResponse
    {
        public Slot178ScatterToBeginRespins(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }
        
        protected override bool ResponseEventTest(ResponseEvent<TResponse> response)
        {
            // The same response with NoWin goes to recovery instead.
            return response.Response.IsScatter
                   && response.Response.ReSpinCount > 0
                   && response.Response.WinType == ExtraWinType.NewRespins;
        }
    }
}
