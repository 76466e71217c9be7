/*
 * Holds leaderboard UI defaults: a 300 delay between win popups, and 3 entries each for top
 * positions and win history items.
 */
using TelmeRia.Shared.Slot.LeaderBoard.Config;

namespace TelmeRia.Slot.Slot.Slot272.Config.LeaderBoard
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272LeaderBoardUiConfig : ILeaderBoardUiConfig
    {
        public int DelayBetweenWinPopups { get; set; } = 300;
        
        public int TopPositionCount { get; set; } = 3;
        public int WinHistoryItemsCount { get; set; } = 3;
    }
}
