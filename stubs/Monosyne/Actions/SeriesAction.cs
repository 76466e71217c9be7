// Stand-in for the engine's Monosyne.Actions.SeriesAction: a sequence of interval actions built from a list.
using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace Monosyne.Actions
{
    public class SeriesAction : SequenceInterval
    {
        public SeriesAction(params AbstractIntervalAction[] actions) : base(actions)
        {
        }

        public SeriesAction(IEnumerable<AbstractIntervalAction> actions) : base(actions)
        {
        }
    }
}
