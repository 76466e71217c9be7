namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// What one level of the slot 221 wheel bonus gave: the coins won, the free spins count, and
    /// whether another level follows (with its id).
    /// </summary>
    public class Slot221BonusItemResult
    {
        public long WinAmount { get; }
        public bool IsNextBonusAvailable { get; }
        public int NextBonusId { get; }
        public int FreeSpinsCount { get; }

        public Slot221BonusItemResult(long winAmount, bool isNextBonusAvailable, int nextBonusId, int freeSpinsCount)
        {
            WinAmount = winAmount;
            IsNextBonusAvailable = isNextBonusAvailable;
            NextBonusId = nextBonusId;
            FreeSpinsCount = freeSpinsCount;
        }

        /// <summary>
        /// Result for a cancelled level: no win, no free spins and no next level.
        /// </summary>
        public static Slot221BonusItemResult CreateEmpty()
        {
            return new Slot221BonusItemResult(0, false, 0, 0);
        }
    }
}
