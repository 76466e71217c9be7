namespace TelmeRia.Slot.Events.RespinEvents
{
    /// <summary>
    /// The respin round win grew to WinAmount.
    /// </summary>
    public class Update
    {
        public double WinAmount { get; }

        public Update(double winAmount)
        {
            WinAmount = winAmount;
        }
    }
}
