// Stand-in for the engine's Monosyne.Fsm.RuleTransition: a transition that fires when its rule matches the event.
using Monosyne.Events;
using Monosyne.Rules;

namespace Monosyne.Fsm
{
    public class RuleTransition : AbstractTransition
    {
        public RuleTransition(AbstractState targetState, BaseState sourceState = null) : base(targetState, sourceState)
        {
        }

        public AbstractRule Rule { get; set; }

        public override bool EventTest(Event e)
        {
            return Rule != null && Rule.Test(e);
        }
    }
}
