/*
 * Read-only values passed to the jackpot popup: the prize pool worked out from the spin, and the
 * doubloon count.
 */
namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    public class Slot101JackpotPopupParameters
    {
        public long PrizePool { get; }
        public int DoubloonCount { get; }

        public Slot101JackpotPopupParameters(long prizePool, int doubloonCount)
        {
            PrizePool = prizePool;
            DoubloonCount = doubloonCount;
        }
    }
}
