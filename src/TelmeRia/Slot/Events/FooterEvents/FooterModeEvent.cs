namespace TelmeRia.Slot.Events.FooterEvents
{
    /// <summary>
    /// Switches the footer between the free-spin and the regular look.
    /// </summary>
    public class FooterModeEvent
    {
        public bool FreeSpin { get; }

        public FooterModeEvent(bool freeSpin)
        {
            FreeSpin = freeSpin;
        }
    }
}
