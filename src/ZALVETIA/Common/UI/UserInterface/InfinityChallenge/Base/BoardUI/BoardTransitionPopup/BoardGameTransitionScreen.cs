using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.BoardTransitionPopup
{
    /// <summary>
    /// The screen shown between two boards of a board game, as IBoardChallengeGameUiControlFactory gives it,
    /// a popup like the other games' transition popups (TreasureHuntTransitionPopupUiControl).
    /// </summary>
    public class BoardGameTransitionScreen : PopupV3Layout<Unit>
    {
        public BoardGameTransitionScreen(ContainerNode node) : base(node)
        {
        }
    }
}
