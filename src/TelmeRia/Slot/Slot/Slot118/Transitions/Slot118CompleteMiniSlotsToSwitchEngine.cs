/*
 * Sends every response that reaches this transition on to the engine-switch state, with no
 * condition on the response's content.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot118.Transitions
{
    /// <summary>
    /// Once the mini slots are complete, the response goes on to SwitchEngine.
    /// </summary>
    internal class Slot118CompleteMiniSlotsToSwitchEngine<TResponse> : RepostResponseTransition<TResponse> where TResponse : SpinResponse
    {
        public Slot118CompleteMiniSlotsToSwitchEngine(AbstractState targetState, ResponseHolder<TResponse> responseHolder) : base(targetState, responseHolder)
        {
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // Always true. No field of the response is read, so every response event given to this
            // test passes it.
            return true;
        }
    }
}
