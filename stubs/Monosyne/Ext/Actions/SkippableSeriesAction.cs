// Stand-in for the engine's Monosyne.Ext.Actions.SkippableSeriesAction: a series of actions, one after another,
// that the player may skip.
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace Monosyne.Ext.Actions
{
    public class SkippableSeriesAction : SeriesAction, ISkippableAction
    {
        public SkippableSeriesAction(IEnumerable<AbstractIntervalAction> actions) : base(actions)
        {
        }
    }
}
