namespace Slots.Common.Analytics.EventStreaming
{
    /// <summary>
    /// The kinds of application failures reported to analytics.
    /// </summary>
    public enum ApplicationErrorsEventType
    {
        OpenRatePageError,
        ScheduleLocalNotificationError
    }
}
