// Stand-in for the engine's Monosyne.Actions.Interval.SequenceIntervalEx: a SequenceInterval built from
// its actions in order.
namespace Monosyne.Actions.Interval
{
    public class SequenceIntervalEx : SequenceInterval
    {
        public SequenceIntervalEx(params AbstractIntervalAction[] actions) : base(actions)
        {
        }
    }
}
