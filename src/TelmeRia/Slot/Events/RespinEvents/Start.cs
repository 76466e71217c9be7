namespace TelmeRia.Slot.Events.RespinEvents
{
    /// <summary>
    /// A respin round starts; WinAmount is the win carried into it.
    /// </summary>
    public class Start
    {
        public double WinAmount { get; set; }
    }
}
