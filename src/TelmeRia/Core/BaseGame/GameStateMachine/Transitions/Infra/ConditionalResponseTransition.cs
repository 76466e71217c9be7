/*
 * A response transition whose predicate is an injected condition, evaluated on the current and the
 * previous response. The rule is supplied at construction instead of in a subclass override.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra
{
    public class ConditionalResponseTransition<TResponse> : ResponseTransition<TResponse> where TResponse : SpinResponse
    {
        private readonly ICondition<TResponse, TResponse> _condition;

        public ConditionalResponseTransition(AbstractState targetState, ResponseHolder<TResponse> responseHolder,
            ICondition<TResponse, TResponse> condition) : base(targetState, responseHolder)
        {
            _condition = condition;
        }

        protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
        {
            // PreviousResponse is passed through as-is, including null, which other transitions
            // treat as a possible value.
            return _condition.IsSatisfied(re.Response, PreviousResponse);
        }
    }
}
