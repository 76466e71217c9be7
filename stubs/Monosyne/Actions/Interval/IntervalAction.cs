// Stand-in for the engine's Monosyne.Actions.Interval.IntervalAction: runs the action it wraps and lasts as long.
namespace Monosyne.Actions.Interval
{
    public class IntervalAction : SequenceInterval
    {
        public IntervalAction(AbstractIntervalAction action) : base(action)
        {
        }
    }
}
