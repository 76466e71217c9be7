/*
 * Turns each push-service start-up result into one "push_notifications_initialized" event on the
 * analytics event stream, with the outcome as its "success" field.
 */
using System.Collections.Generic;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Events;

namespace Slots.Common.Notifications.Remote
{
    /// <summary>
    /// Writes how the push service came up to the analytics event stream.
    /// </summary>
    public class PushNotificationAnalytics : IPushNotificationAnalytics
    {
        private readonly IEventStream _eventStream;

        public PushNotificationAnalytics(IEventStream eventStream)
        {
            _eventStream = eventStream;
        }

        public void TrackInitialized(bool success)
        {
            // The flag goes out as lower-case "true" or "false", not bool.ToString's "True" or
            // "False", because the event's fields are string pairs.
            _eventStream.Write(new EsEvent("push_notifications_initialized",
                new KeyValuePair<string, string>("success", success ? "true" : "false")));
        }
    }
}
