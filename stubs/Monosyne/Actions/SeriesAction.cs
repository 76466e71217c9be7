// Stand-in for the engine's Monosyne.Actions.SeriesAction: a sequence of interval actions built from a list
// (or a collection initializer).
using System.Collections;
using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace Monosyne.Actions
{
    public class SeriesAction : SequenceInterval, IEnumerable
    {
        public SeriesAction(params AbstractIntervalAction[] actions) : base(actions)
        {
        }

        public SeriesAction(IEnumerable<AbstractIntervalAction> actions) : base(actions)
        {
        }

        public void Add(AbstractIntervalAction action)
        {
            AddAction(action);
        }

        IEnumerator IEnumerable.GetEnumerator() => ChildActions.GetEnumerator();
    }
}
