namespace TelmeRia.Slot.Slot.Slot275
{
    /// <summary>
    /// A "FREE_SPINS_INFO_FEATURE" value: the free spins counted for each out-of-line icon.
    /// </summary>
    public class Slot275FreeSpinsInfoItem
    {
        public double value { get; set; }
    }
}
