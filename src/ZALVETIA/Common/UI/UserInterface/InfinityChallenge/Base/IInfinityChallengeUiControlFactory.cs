/*
 * Extends the shared board challenge factory with async builders for the welcome popup, a wheel
 * sized by segment count, location items, the board panel screen, the board complete popup and
 * spot items.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base
{
    public interface IInfinityChallengeUiControlFactory : IBoardChallengeGameUiControlFactory
    {
        #region Public functions

        Task<BoardUI.WelcomeBoard.IInfinityChallengeWelcomeBoardPopup> WelcomeBoardPopupAsync();

        Task<BoardUI.Wheel.InfinityChallengeWheelUiControlBase> InfinityChallengeWheelItemAsync(int segmentCount);

        Task<Map.Location.ILocationUiControl> InfinityLocationItemAsync();

        Task<BoardUI.IInfinityChallengeBoardPanelScreen> InfinityChallengeBoardPanelScreenAsync();

        Task<BoardUI.BoardComplete.IInfinityChallengeBoardCompletePopup> InfinityChallengeBoardCompletePopupAsync();

        /// <summary>
        /// Returns the general spot item interface for a given spin option.
        /// </summary>
        Task<BoardGames.Board.SpotItem.IBoardGameSpotItem> InfinityChallengeBoardSpotItemAsync(Slots.Common.Infinity.InfinityChallengeSpinOption spinOption);

        #endregion
    }
}
