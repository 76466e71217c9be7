/*
 * Immutable pair of free-spin count and wild count for one scatter choice.
 */
namespace TelmeRia.Slot.Slot.Slot261.ScatterGame
{
    public class Slot261ScatterItem
    {
        public int FreeSpinsAmount { get; }
        public int WildsCount { get; }

        public Slot261ScatterItem(int freeSpinsAmount, int wildsCount)
        {
            FreeSpinsAmount = freeSpinsAmount;
            WildsCount = wildsCount;
        }
    }
}
