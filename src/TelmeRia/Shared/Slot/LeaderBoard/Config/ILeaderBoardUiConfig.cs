/*
 * Gives the delay between win popups, the number of top positions and the win history length.
 */
namespace TelmeRia.Shared.Slot.LeaderBoard.Config
{
    public interface ILeaderBoardUiConfig
    {
        int DelayBetweenWinPopups { get; }

        int TopPositionCount { get; }

        int WinHistoryItemsCount { get; }
        
    }
}
