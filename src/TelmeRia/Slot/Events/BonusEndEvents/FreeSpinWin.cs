namespace TelmeRia.Slot.Events.BonusEndEvents
{
    /// <summary>
    /// A bonus ended with FreeSpinCount free spins won.
    /// </summary>
    public class FreeSpinWin
    {
        public int FreeSpinCount { get; }

        public FreeSpinWin(int freeSpinCount)
        {
            FreeSpinCount = freeSpinCount;
        }
    }
}
