namespace Slots.Common.Events
{
    /// <summary>
    /// Sent when the app comes back to the foreground.
    /// </summary>
    public class GameResumedEvent
    {
    }
}
