/*
 * Fires on any event for which the injected parameterless condition holds. The event itself is
 * ignored, so the outcome depends only on what the condition reads.
 */
using TelmeRia.Core.Conditions;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra
{
    public class ConditionalTransition : TransitionBase
    {
        private readonly ICondition _condition;
        public ConditionalTransition(AbstractState targetState, ICondition condition) : base(targetState)
        {
            _condition = condition;
        }

        public override bool EventTest(Event e)
        {
            return _condition.IsSatisfied();
        }
    }
}
