/*
 * A state-machine transition to a fixed target state. It fires whenever the injected response
 * condition holds for the response holder's current and previous responses.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot260
{
    internal class Slot260IdelToDeleteWilds<TResponse> : AbstractTransition where TResponse: SpinResponse
    {
        private readonly IResponseCondition<TResponse> _responseCondition;
        private readonly ResponseHolder<TResponse> _responseHolder;

        public Slot260IdelToDeleteWilds(
            AbstractState targetState,
            ResponseHolder<TResponse> responseHolder,
            IResponseCondition<TResponse> responseCondition) : base(targetState)
        {
            _responseHolder = responseHolder;
            _responseCondition = responseCondition;
        }

        public override bool EventTest(Event e)
        {
            // The incoming event is never inspected. Any event tested against this transition
            // triggers the same evaluation of the two held responses.
            return _responseCondition.IsSatisfied(_responseHolder.CurrentResponse, _responseHolder.PreviousResponse);
        }
    }
}
