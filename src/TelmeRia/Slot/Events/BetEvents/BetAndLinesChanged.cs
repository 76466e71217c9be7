/*
 * Holds three read-only long values set once in the constructor; TotalBet is stored as passed, not
 * derived from the other two.
 */
namespace TelmeRia.Slot.Events.BetEvents
{
    /// <summary>
    /// Bet and lines changed together.
    /// </summary>
    public class BetAndLinesChanged
    {
        public long Bet { get; }
        public long LinesCount { get; }
        public long TotalBet { get; }

        public BetAndLinesChanged(long bet, long linesCount, long totalBet)
        {
            Bet = bet;
            LinesCount = linesCount;
            TotalBet = totalBet;
        }
    }
}
