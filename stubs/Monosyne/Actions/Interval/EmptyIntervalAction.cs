// Stand-in for the engine's Monosyne.Actions.Interval.EmptyIntervalAction: does nothing for its duration.
namespace Monosyne.Actions.Interval
{
    public class EmptyIntervalAction : AbstractIntervalAction
    {
        public EmptyIntervalAction(float delay = 0f)
        {
            DurationInMilliseconds = delay;
        }
    }
}
