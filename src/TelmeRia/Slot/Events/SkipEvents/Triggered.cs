namespace TelmeRia.Slot.Events.SkipEvents
{
    /// <summary>
    /// The player skipped the running animation.
    /// </summary>
    public class Triggered
    {
    }
}
