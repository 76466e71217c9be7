namespace Slots.Common.Events
{
    /// <summary>
    /// Sent when the device's network connection changes.
    /// </summary>
    public class ConnectionTypeChangedEvent
    {
    }
}
