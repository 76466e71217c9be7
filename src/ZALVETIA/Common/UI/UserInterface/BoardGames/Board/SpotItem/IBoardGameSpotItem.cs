/*
 * Board spot item, with its container node and InitializeRewardIcon, which attaches a reward icon
 * layout element.
 */
using Monosyne.Scene.V3;
using LayoutElementUiControlBase = Slots.Common.Screen.LayoutElementUiControlBase;

namespace ZALVETIA.Common.UI.UserInterface.BoardGames.Board.SpotItem
{
    public interface IBoardGameSpotItem
    {
        ContainerNode Node { get; }
        
        void InitializeRewardIcon(LayoutElementUiControlBase rewardIcon);
    }
}
