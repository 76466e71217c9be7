// Stand-in for the engine's Monosyne.Actions.Interval.DelayAction: waits its duration.
namespace Monosyne.Actions.Interval
{
    public class DelayAction : EmptyIntervalAction
    {
        public DelayAction(float durationInMilliseconds) : base(durationInMilliseconds)
        {
        }
    }
}
