// Stand-in for the engine's Monosyne.Rules rule base: decides whether an event matches.
using Monosyne.Events;

namespace Monosyne.Rules
{
    public abstract class AbstractRule
    {
        public abstract bool Test(Event e);
    }
}
