namespace TelmeRia.Slot.Events.ReelsEvents
{
    /// <summary>
    /// The reels started slowing down.
    /// </summary>
    public class Decelerate
    {
    }
}
