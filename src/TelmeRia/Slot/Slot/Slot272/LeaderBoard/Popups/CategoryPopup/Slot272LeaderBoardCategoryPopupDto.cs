/*
 * Carries the leaderboard category a category popup opens with; the controller passes it to its
 * base class and uses it for the title.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup
{
    internal class Slot272LeaderBoardCategoryPopupDto
    {
        public Slot272LeaderBoardCategory Category { get; }

        public Slot272LeaderBoardCategoryPopupDto(Slot272LeaderBoardCategory category)
        {
            Category = category;
        }
    }
}
