namespace TelmeRia.Slot.Events.SoundEvents
{
    /// <summary>
    /// The start-free-spins popup closes.
    /// </summary>
    public class StartFreeSpinsClose
    {
    }
}
