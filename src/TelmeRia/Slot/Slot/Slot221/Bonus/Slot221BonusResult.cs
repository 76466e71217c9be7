namespace TelmeRia.Slot.Slot.Slot221.Bonus
{
    /// <summary>
    /// What the whole slot 221 wheel bonus gave: the coins of every level and the free spins count.
    /// </summary>
    public class Slot221BonusResult
    {
        public long WinAmount { get; }
        public int FreeSpinsCount { get; }

        public Slot221BonusResult(long winAmount, int freeSpinsCount)
        {
            WinAmount = winAmount;
            FreeSpinsCount = freeSpinsCount;
        }
    }
}
