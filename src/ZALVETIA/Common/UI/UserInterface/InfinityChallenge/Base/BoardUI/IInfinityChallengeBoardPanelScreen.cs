/*
 * Declares the challenge board panel screen, which is both a popup closing with
 * InfinityChallengeBoardCloseParams and a board panel screen. It raises button events for map,
 * spin, stop, tutorial, close and skip card purchase. It also exposes wheel show, hide and value
 * methods plus many named state switches for the spin and stop buttons.
 */
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI
{
    public interface IInfinityChallengeBoardPanelScreen : Slots.Common.StagesBase.IPopupV3<InfinityChallengeBoardCloseParams>, BoardGames.Board.IBoardPanelScreen
    {
        #region Properties

        Monosyne.Scene.V3.AbstractNode Node { get; }
        /// <summary>
        /// Set-only, so the screen accepts these values but callers cannot read them back.
        /// </summary>
        int                            StepNumber { set; }
        int                            PlayersPercentage { set; }

        #endregion

        #region Events

        event Action MapButtonClicked;
        event Action SpinButtonClicked;
        event Action StopButtonClicked;
        event Action TutorialButtonClicked;
        event Action CloseButtonClicked;
        event Action BuySkipCardClicked;



        #endregion

        #region Public functions

        /// <summary>
        /// Takes the remaining and initial counts separately rather than a ratio.
        /// </summary>
        Task SetUserProgress(int remaining, int initial);

        void UpdateMultiplierPromoTimer(DateTime endTime, double multiplier);

        void InitializeHolders(Monosyne.Scene.V3.AbstractNode boardNode, Monosyne.Scene.V3.AbstractNode wheelNode);

        Task ShowWheelAsync();
        void  ShowArrow(int remainSpots);

        Task HideWheelAsync();

        Task HideValueAsync();

        Task ShowValueAsync(int segmentId);

        void UpdateWheelValue(int segmentId);

        void ActiveRotateWheelState();

        void ActiveStopWheelState();

        void ShowToaster();

        void HideToaster();

        void DisabledSpinTooltipOff();

        void DisabledSpinTooltipOn();

        void SpinButtonDis();

        void SpinButtonUp();

        void SpinStatesFinished();

        void SpinStatesGotReward();

        void SpinStatesTh();

        void SpinStatesSt();

        void SpinStatesNd();

        void SpinStatesRd();

        void GetToFinishArrowOff();

        void StopButtonUp();

        void StopButtonDis();

        /// <summary>
        /// Paired with EnableAllButton; separate Up and Dis methods exist for the spin and stop
        /// buttons.
        /// </summary>
        void DisableAllButton();

        void EnableAllButton();

        Task ShowValueAnimation();
        #endregion
    }
}
