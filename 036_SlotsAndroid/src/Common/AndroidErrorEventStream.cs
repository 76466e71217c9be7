using Slots.Common.Analytics.EventStreaming;

namespace Slots.Android.Common
{
    public class AndroidErrorEventStream : ApplicationErrorsEventStreamBase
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
    }
}
