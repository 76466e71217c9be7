using Slots.Common.Analytics.EventStreaming.Events;

namespace Slots.Common.Analytics.EventStreaming
{
    /// <summary>
    /// Where analytics events are written to.
    /// </summary>
    public interface IEventStream
    {
        void Write(EsEvent esEvent);
    }
}
