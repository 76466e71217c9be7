namespace TelmeRia.Slot.Events.FooterEvents
{
    /// <summary>
    /// The max-lines button was pressed; IsSpinPressed tells whether it also starts a spin.
    /// </summary>
    public class MaxLinesPressed
    {
        public bool IsSpinPressed { get; }

        public MaxLinesPressed(bool isSpinPressed)
        {
            IsSpinPressed = isSpinPressed;
        }
    }
}
