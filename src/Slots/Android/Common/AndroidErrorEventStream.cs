/*
 * Forwards Android failures to open the rate page or schedule a local notification to the base
 * class's application-error tracking, tagged with the matching ApplicationErrorsEventType name.
 */
using System;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Notifications.Analytics;

namespace Slots.Android.Common
{
    public class AndroidErrorEventStream : ApplicationErrorsEventStreamBase, ILocalNotificationErrorEventStream
    {
        public AndroidErrorEventStream(IEventStream eventStream) : base(eventStream)
        {
        }

        /// <summary>
        /// Records a failure to open the rate page under the OpenRatePageError event type.
        /// </summary>
        public void OpenRatePageError(string error, object ex)
        {
            ApplicationErrorsTracking(ApplicationErrorsEventType.OpenRatePageError.ToString(), error, ex);
        }

        public void ScheduleLocalNotificationError(string message, Exception exception)
        {
            // The event type is sent as the enum member's ToString() text, so renaming that member
            // changes the recorded event name.
            ApplicationErrorsTracking(ApplicationErrorsEventType.ScheduleLocalNotificationError.ToString(), message, exception);
        }
    }
}
