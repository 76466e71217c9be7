/*
 * Immutable past-win entry holding the amount, the rank and the contest end time, which
 * LeaderBoardUiProcessorBase converts to local time.
 */
using System;

namespace TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui
{
    public class LeaderBoardWinHistoryInfo
    {
        public double WinAmount { get; }
        public int Rank { get; }
        public DateTime Time { get; }

        public LeaderBoardWinHistoryInfo(double winAmount, int rank, DateTime time)
        {
            WinAmount = winAmount;
            Rank = rank;
            Time = time;
        }
    }
}
