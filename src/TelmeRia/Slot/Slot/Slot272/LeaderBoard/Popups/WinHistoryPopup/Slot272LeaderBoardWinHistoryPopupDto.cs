/*
 * Holds the values the win history popup controller is built with: its starting category, a top
 * position count and the maximum number of win history rows shown.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup
{
    internal class Slot272LeaderBoardWinHistoryPopupDto
    {
        public Slot272LeaderBoardCategory Category { get; }
        public int TopPositionCount { get; }
        /// <summary>
        /// Used as the limit on how many win history entries each refresh shows.
        /// </summary>
        public int WinHistoryItemsCount { get; }

        public Slot272LeaderBoardWinHistoryPopupDto(
            Slot272LeaderBoardCategory category,
            int topPositionCount,
            int winHistoryItemsCount)
        {
            Category = category;
            TopPositionCount = topPositionCount;
            WinHistoryItemsCount = winHistoryItemsCount;
        }
    }
}
