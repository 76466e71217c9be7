/*
 * Implements IFeaturesErrorsEventStream by building a feature_error event and writing it to the
 * injected stream.
 */
using System;
using Slots.Common.Analytics.EventStreaming.Events;

namespace Slots.Common.Analytics.EventStreaming
{
    /// <summary>
    /// Writes feature failures to the event stream.
    /// </summary>
    public class FeaturesErrorsEventStream : IFeaturesErrorsEventStream
    {
        private readonly IEventStream _eventStream;

        public FeaturesErrorsEventStream(IEventStream eventStream)
        {
            _eventStream = eventStream;
        }

        public void LogFeatureError(GameErrorsEventType type, string error, Exception exception)
        {
            // The enum is sent as its member name through ToString. The exception is sent as its
            // ToString text, which includes its type, message and stack trace, and a null
            // exception becomes a null field.
            _eventStream.Write(EsEvents.FeatureError(type.ToString(), error, exception?.ToString()));
        }
    }
}
