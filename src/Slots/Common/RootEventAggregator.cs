using Core.Events;

namespace Slots.Common
{
    /// <summary>
    /// The application-wide events that live from the early start to the end, before and beyond the game's
    /// container.
    /// </summary>
    public class RootEventAggregator : EventAggregatorBase
    {
        /// <summary>
        /// Raised when a stored crash report is being sent, with the report the crash sender hands over.
        /// </summary>
        public readonly EventSource<object> CrashSent = new EventSource<object>();

        public override void Dispose()
        {
            CrashSent.Dispose();
        }
    }
}
