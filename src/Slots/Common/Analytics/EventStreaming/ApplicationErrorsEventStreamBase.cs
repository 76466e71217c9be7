/*
 * An abstract base that turns an error type, a message and an exception into an application error
 * event and writes it to the IEventStream given to its constructor. Subclasses report errors
 * through ApplicationErrorsTracking.
 */
using Slots.Common.Analytics.EventStreaming.Events;

namespace Slots.Common.Analytics.EventStreaming
{
    /// <summary>
    /// Writes application failures to the event stream.
    /// </summary>
    public abstract class ApplicationErrorsEventStreamBase
    {
        private readonly IEventStream _eventStream;

        protected ApplicationErrorsEventStreamBase(IEventStream eventStream)
        {
            _eventStream = eventStream;
        }

        protected void ApplicationErrorsTracking(string type, string error, object exception)
        {
            // The exception is typed object, so any value is rendered through its ToString; a null
            // exception produces a null exception field.
            _eventStream.Write(EsEvents.ApplicationError(type, error, exception?.ToString()));
        }
    }
}
