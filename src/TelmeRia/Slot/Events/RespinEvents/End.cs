namespace TelmeRia.Slot.Events.RespinEvents
{
    /// <summary>
    /// A respin round ends with WinAmount.
    /// </summary>
    public class End
    {
        public double WinAmount { get; set; }
    }
}
