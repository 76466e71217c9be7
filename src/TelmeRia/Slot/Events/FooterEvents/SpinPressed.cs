namespace TelmeRia.Slot.Events.FooterEvents
{
    /// <summary>
    /// The spin button was pressed.
    /// </summary>
    public class SpinPressed
    {
        /// <summary>
        /// Set by a listener that consumed the press, so the others leave it alone.
        /// </summary>
        public bool Handled { get; set; }
    }
}
