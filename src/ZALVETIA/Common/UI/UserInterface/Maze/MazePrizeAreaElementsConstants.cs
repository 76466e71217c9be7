/*
 * Craft icon caps per area. The top panel, complete popup and milestone caps add up to 1 + 1 + 3 =
 * 5, equal to MaxPossibleCraftIconUi.
 */
namespace ZALVETIA.Common.UI.UserInterface.Maze
{

    public static class MazePrizeAreaElementsConstants
    {
        public const int MaxPossibleCraftIconUiOnTopPanel = 1;

        public const int MaxPossibleCraftIconUiOnCompletePopup = 1;

        public const int MaxPossibleCraftIconUiOnMilestones = 3;

        public const int MaxPossibleCraftIconUi = 5;
    }
}
