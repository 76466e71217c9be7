/*
 * Defines the condition for moving from the request state into the long free-spin state: the
 * free-spin series has just ended with this response.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class MakeRequestToLongFreeSpin<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public MakeRequestToLongFreeSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // Both counts are compared. For example, if the previous response had 1 free spin and
            // the current one has 0, the transition fires; 0 and 0 does not fire.
            return re.Response.FreeSpins.Count == 0 && PreviousResponse.FreeSpins.Count > 0;
        }
    }
}
