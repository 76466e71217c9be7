/*
 * Data for one local notification with an optional repeat.
 */
using System;

namespace Slots.Common.Notifications.Local
{
    public class ScheduledNotification
    {
        public LocalNotificationMessage LocalMessage { get; set; }

        /// <summary>Local time of the first showing.</summary>
        public DateTime StartTime { get; set; }

        public bool IsRepeated { get; set; }

        public TimeSpan RepeatedInterval { get; set; }

        public override string ToString()
        {
            // Yields the title (empty when LocalMessage is null) and the start time, and adds the
            // interval only when IsRepeated is set.
            return $"{LocalMessage?.Title} at {StartTime}" + (IsRepeated ? $" every {RepeatedInterval}" : string.Empty);
        }
    }
}
