/*
 * Extends the shared board challenge factory with async builders for the Vlad game: welcome popup,
 * dice, main character, spot items, board complete popup, panel screen, and a holy water wheel
 * screen chosen by scene name.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base
{
    public interface IVladGameUiControlFactory : IBoardChallengeGameUiControlFactory
    {
        #region Public functions

        Task<BoardGames.IBoardGameWelcomePopup> WelcomeBoardPopupAsync();

        Task<VladChallenge.BoardUI.Dices.DicesUiControl> DicesControlAsync();

        Task<UserInterface.VladChallenge.BoardUI.Vlad.VladCharacterUiControl> MainCharacterAsync();

        /// <summary>
        /// Unlike the infinity variant, spot items here also take SKU rewards.
        /// </summary>
        Task<Slots.Common.Screen.UiControl> BoardSpotItemAsync(Slots.Common.Infinity.InfinityChallengeSpinOption spinOption, Slots.Common.RewardsCommon.SkuModel.SkuRewards rewards);

        Task<BoardUI.BoardComplete.IBoardGameCompletePopup> BoardGameBoardCompletePopupAsync();

        Task<VladChallenge.Base.BoardGamePanelScreenBase> BoardGameBoardPanelScreenAsync();

        Task<VladChallenge.HolyWater.HolyWaterWheelScreen> HolyWaterWheelScreenAsync(string sceneName);
        #endregion
    }
}
