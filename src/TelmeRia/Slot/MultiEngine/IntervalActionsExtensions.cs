using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.MultiEngine
{
    public static class IntervalActionsExtensions
    {
        /// <summary>
        /// One action of the given ones, run side by side.
        /// </summary>
        public static FlexibleParallelIntervalAction ToAction(this IEnumerable<AbstractIntervalAction> actions)
        {
            return new FlexibleParallelIntervalAction(actions);
        }
    }
}
