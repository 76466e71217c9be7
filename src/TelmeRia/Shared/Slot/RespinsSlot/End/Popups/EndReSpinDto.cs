namespace TelmeRia.Shared.Slot.RespinsSlot.End.Popups
{
    /// <summary>
    /// What the respins end popup shows: the respins win.
    /// </summary>
    public class EndReSpinDto
    {
        public double WinAmount { get; }

        public EndReSpinDto(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
