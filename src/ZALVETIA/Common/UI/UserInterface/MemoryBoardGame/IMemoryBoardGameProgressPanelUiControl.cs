/*
 * Progress panel contract for the memory board game. It extends IMemoryBoardGameTimerUi, so it
 * also takes time updates. It combines state triggers, progress set at once or through awaitable
 * animations, button click events, and a tooltip picked by the enum declared at the end of the
 * file.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Models;
using Slots.Common.Screen;
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    public interface IMemoryBoardGameProgressPanelUiControl: IMemoryBoardGameTimerUi
    {
        // Main State animations
        void TapToPlayContainer_Hide();
        /// <summary>
        /// Takes a float, while UpdateProgressAsync and ShowProgressAnimationAsync take doubles and
        /// GetProgressBarValue returns one. Going from double to float can lose precision.
        /// </summary>
        void SetProgressValue(float currentProgress);
        void HideAllShining();
        void GameProgress_Active();
        void StartFullBarAnimation();
        void ProgressUpdatedAnimation_Disabled();
        UiControl GetUiControl();
        void ActivateExtraPicksBtn();
        void Counter_Unvisible();
        void ActivateGoPlayBtn();
        void Counter_Default();
        /// <summary>
        /// The extra picks amount arrives as preformatted text, so formatting falls to the caller.
        /// </summary>
        void SetExtraPicksAmount(string amountTxt);

        // Properties
        LinearLayoutGroupNode ItemsHolder { get; }
        bool ProgressComplete { get; set; }
        float ProgressValue { get; }

        void InitLogo(WebImageNode webImageNode);
        event Action ActivateButtonClicked;
        event Action ExtraPickClicked;
        event Action TutorialButtonClicked;
        event Action GoToBoardButtonClicked;

        void ShowTooltip(MemoryBoardGameProgressPanelTooltipType memoryBoardGameProgressPanelTooltipType);
        void ItemCollect_Fake();
        Task UpdateProgressAsync(double currentProgress, double progressDtoBarSize, bool withFlyAnimation);
        double GetProgressBarValue();
        void TapToPlayContainer_Show();
        void BtnActivate_UpUpgrade();
        void BtnActivate_UpMaxed();
        void GameProgress_Disabled();
        void BtnActivate_UpActivate();
        void SetTooltipBetTxt(string text);
        /// <summary>
        /// Declared as a plain method rather than through IDisposable. A using statement therefore
        /// does not accept this interface type, and callers must call Dispose themselves.
        /// </summary>
        void Dispose();
        Task ShowProgressAnimationAsync(double currentProgress);
        Task ShowFullBarAsync();
        void ProgressBarlightning_Hide();
    }

    /// <summary>
    /// Default, Bet and GettingMore take the values 0, 1 and 2 in declaration order, so Default is
    /// what an unassigned field of this type holds.
    /// </summary>
    public enum MemoryBoardGameProgressPanelTooltipType
    {
        Default,
        Bet,
        GettingMore
    }
}
