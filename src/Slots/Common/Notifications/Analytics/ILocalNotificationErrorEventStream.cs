using System;

namespace Slots.Common.Notifications.Analytics
{
    /// <summary>
    /// Reports failures of local reminders.
    /// </summary>
    public interface ILocalNotificationErrorEventStream
    {
        void ScheduleLocalNotificationError(string message, Exception exception);
    }
}
