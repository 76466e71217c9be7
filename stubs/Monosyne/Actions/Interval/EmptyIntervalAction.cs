// Stand-in for the engine's Monosyne.Actions.Interval.EmptyIntervalAction: does nothing for its duration.
namespace Monosyne.Actions.Interval
{
    public class EmptyIntervalAction : AbstractIntervalAction
    {
        public EmptyIntervalAction(float durationInMilliseconds = 0f)
        {
            DurationInMilliseconds = durationInMilliseconds;
        }
    }
}
