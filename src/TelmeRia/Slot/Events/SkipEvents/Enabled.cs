namespace TelmeRia.Slot.Events.SkipEvents
{
    /// <summary>
    /// Skipping is possible from now on.
    /// </summary>
    public class Enabled
    {
    }
}
