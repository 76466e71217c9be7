namespace TelmeRia.Slot.Events.SkipEvents
{
    /// <summary>
    /// Skipping is no longer possible.
    /// </summary>
    public class Disabled
    {
    }
}
