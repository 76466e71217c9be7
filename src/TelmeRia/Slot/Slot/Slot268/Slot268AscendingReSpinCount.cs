namespace TelmeRia.Slot.Slot.Slot268
{
    /// <summary>
    /// The respin counter that counts up: the number of the respin being played.
    /// </summary>
    public class Slot268AscendingReSpinCount
    {
        public int CurrentReSpinNumber { get; set; }
    }
}
