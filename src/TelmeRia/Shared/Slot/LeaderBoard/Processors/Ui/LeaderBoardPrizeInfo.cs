/*
 * Immutable prize data for the UI: the contest jackpot as PrizePool and the player's rank-based
 * prize.
 */
namespace TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui
{
    public class LeaderBoardPrizeInfo
    {
        /// <summary>
        /// Zero values used until contest info arrives.
        /// </summary>
        public static readonly LeaderBoardPrizeInfo Default = new LeaderBoardPrizeInfo(0, 0);

        public long PrizePool { get; }
        public double Prize { get; }

        public LeaderBoardPrizeInfo(long prizePool, double prize)
        {
            PrizePool = prizePool;
            Prize = prize;
        }
    }
}
