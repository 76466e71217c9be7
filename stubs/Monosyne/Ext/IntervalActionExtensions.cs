// Stand-in for the engine's fluent interval action helpers (Monosyne.Ext).
using Monosyne.Actions.Interval;

namespace Monosyne.Ext
{
    public static class IntervalActionExtensions
    {
        public static T WithDuration<T>(this T action, float durationInMilliseconds) where T : AbstractIntervalAction
        {
            action.DurationInMilliseconds = durationInMilliseconds;
            return action;
        }

        public static T WithDurationInMilliseconds<T>(this T action, int durationInMilliseconds) where T : AbstractIntervalAction
        {
            return action.WithDuration(durationInMilliseconds);
        }
    }
}
