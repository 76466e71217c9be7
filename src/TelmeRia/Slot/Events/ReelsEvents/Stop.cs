namespace TelmeRia.Slot.Events.ReelsEvents
{
    /// <summary>
    /// The reels stopped.
    /// </summary>
    public class Stop
    {
    }
}
