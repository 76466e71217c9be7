using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Runs the actions of several engines side by side. Its length is not fixed when it is built: it ends
    /// when the last of its actions has ended, so an engine whose stop is drawn out (an anticipation) holds
    /// it as long as it runs.
    /// </summary>
    public class FlexibleParallelIntervalAction : ParallelInterval
    {
        public FlexibleParallelIntervalAction(IEnumerable<AbstractIntervalAction> actions) : base(actions)
        {
            DurationInMilliseconds = -1;
        }
    }
}
