namespace Slots.Common.Events.Challenges
{
    /// <summary>
    /// Sent when the progress shown by the challenge indicator is to be brought up to date.
    /// </summary>
    public class UpdateIndicatorProgressEvent
    {
    }
}
