// Stand-in for the engine's Monosyne.Actions.Interval.LazyAction: builds its action when it begins, so the
// action reads the state of that moment.
using System;

namespace Monosyne.Actions.Interval
{
    public class LazyAction : MultipleFactoredLazyAction
    {
        public LazyAction(Func<AbstractIntervalAction> factory) : base(factory)
        {
        }
    }
}
