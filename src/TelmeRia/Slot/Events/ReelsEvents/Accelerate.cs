namespace TelmeRia.Slot.Events.ReelsEvents
{
    /// <summary>
    /// The reels started spinning.
    /// </summary>
    public class Accelerate
    {
    }
}
