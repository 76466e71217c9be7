// Stand-in for the engine's Monosyne.Actions.Interval.OnceFactoredLazyAction: builds its action the first time it
// begins and runs that same action on every later run.
using System;

namespace Monosyne.Actions.Interval
{
    public class OnceFactoredLazyAction : MultipleFactoredLazyAction
    {
        private AbstractIntervalAction _built;

        public OnceFactoredLazyAction(Func<AbstractIntervalAction> factory) : base(factory)
        {
        }

        protected override AbstractIntervalAction CreateInner()
        {
            return _built ??= base.CreateInner();
        }
    }
}
