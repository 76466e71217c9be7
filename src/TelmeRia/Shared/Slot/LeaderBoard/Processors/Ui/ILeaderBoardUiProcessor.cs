/*
 * Exposes UI data for user info, prize info, high scores and win history, with Subscribe and Win
 * calls.
 */
using System.Collections.Generic;


namespace TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui
{
    public interface ILeaderBoardUiProcessor
    {
        LeaderBoardUserInfo UserInfo { get; }
        LeaderBoardPrizeInfo PrizeInfo { get; }
        IList<LeaderBoardUserInfo> HighScores { get; }
        IList<LeaderBoardWinHistoryInfo> WinHistory { get; }
        void Subscribe();
        void Win();
    }
}
