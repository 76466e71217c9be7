/*
 * Declares two contracts for the left-side game panel. The base one exposes three button-click
 * events, a float offset and a timer update. The slot board game extension adds enabled or
 * disabled modes, tooltip, progress, logo and extra picks updates.
 */
using System;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels
{
    public interface ILeftSideGamePanelUiControl
    {
        #region Properties

        #region Events

        event Action BtnGoToBoardClicked;
        event Action BtnShowOfferClicked;
        event Action BtnTutorialClicked;

        #endregion

        float Offset { get; }

        #endregion

        #region Public functions

        void UpdateTimer(TimeSpan timeSpan);

        #endregion
    }

    public interface ISlotBoardGameLeftSidePanelUiControl : ILeftSideGamePanelUiControl
    {
        #region Properties

        /// <summary>
        /// The new keyword hides the base Offset, so an implementer may return different values
        /// depending on which interface the caller holds.
        /// </summary>
        new float  Offset     { get; }
        bool       IsDisabledMode { get; }
        UiControl  UiControl  { get; }

        #endregion

        #region Public functions

        /// <summary>
        /// Omitting the argument passes 0.
        /// </summary>
        void ShowTooltip(float currentProgress = default);

        void SetDisabledPanelMode(long betValue);

        void SetEnabledPanelMode();

        /// <summary>
        /// Omitting status passes the enum's zero value.
        /// </summary>
        void SetProgress(float currentProgress, Slots.Common.API.Model.BoardGameTrigger.BoardGameProgressStatus status = default);

        void InitProgressIcon(Slots.Common.Models.WebImageNode renderTargetIcon);

        void InitTooltip(Slots.Common.Models.WebImageNode tooltip);

        void UpdatePanel(int extraPicksAmount, float currentProgress, Slots.Common.API.Model.BoardGameTrigger.BoardGameProgressStatus status);

        void SetExtraPicksAmount(int extraPicksAmount);

        void InitLogo(Slots.Common.Models.WebImageNode logo);

        System.Threading.Tasks.Task UpdateProgress(double progress, double totalValue);

        void GameProgress_FullBar();

        #endregion
    }
}
