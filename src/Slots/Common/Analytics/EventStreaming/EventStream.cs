using System.Linq;
using Slots.Common.Analytics.EventStreaming.Events;
using XLog;

namespace Slots.Common.Analytics.EventStreaming
{
    /// <summary>
    /// The game's analytics event stream: each event is written to the log with its values.
    /// </summary>
    public class EventStream : IEventStream
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(EventStream));

        public void Write(EsEvent esEvent)
        {
            Log.Info($"{esEvent.Name} {string.Join(", ", esEvent.Values.Select(v => $"{v.Key}={v.Value}"))}");
        }
    }
}
