/*
 * Defines the state-machine transition that leaves the long free-spin state for the stop state
 * whenever a response event arrives, with no condition on the response.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot156
{
    internal class LongFreeSpinToStop<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public LongFreeSpinToStop(AbstractState targetState, ResponseHolder<TResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // Any response event passes, so the machine never stays in LongFreeSpin once a
            // response is handled.
            return true;
        }
    }
}
