namespace TelmeRia.Slot.Events.FooterEvents
{
    /// <summary>
    /// The player touched the slot outside the footer's open auto-spin panel.
    /// </summary>
    public class Touch
    {
    }
}
