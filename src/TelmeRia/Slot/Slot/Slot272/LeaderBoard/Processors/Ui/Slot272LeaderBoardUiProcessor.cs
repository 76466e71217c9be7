/*
 * Holds the state shared by every Slot272 leaderboard category processor. Subclasses name their
 * category and bind their own panel board. This base turns the update-finished hooks into events
 * that carry the processor itself, so listeners can tell which category finished. Each subclass
 * wires its board click to OnContestButtonClicked, which opens the category popup for that
 * processor's Category on the current stage.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.LeaderBoard.Processors;
using TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup;
using Monosyne;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Processors.Ui
{

    internal abstract class Slot272LeaderBoardUiProcessor : LeaderBoardUiProcessorBase
    {
        readonly ILeaderBoardUiConfig _config;
        readonly IStageHolder _stageHolder;
        readonly IMachineOpenPopupManager _machineOpenPopupManager;

        public abstract Slot272LeaderBoardCategory Category { get; }

        /// <summary>
        /// Both events pass the sender processor, so a single listener can serve all three
        /// categories and read Category to tell them apart.
        /// </summary>
        public event Action<Slot272LeaderBoardUiProcessor> ContestInfoUpdated;
        public event Action<Slot272LeaderBoardUiProcessor> WinHistoryUpdated;

        public Slot272LeaderBoardUiProcessor(ILeaderBoardUiConfig config, ILeaderBoardProcessor processor, IStageHolder stageHolder, IMachineOpenPopupManager machineOpenPopupManager)
            :base(processor)
        {
            _config = config;
            _stageHolder = stageHolder;
            _machineOpenPopupManager = machineOpenPopupManager;
        }

        protected override void FinishContestInfoUpdate()
        {
            ContestInfoUpdated?.Invoke(this);
        }

        protected override void FinishWinHistoryUpdate()
        {
            WinHistoryUpdated?.Invoke(this);
        }

        protected async void OnContestButtonClicked()
        {
            await ShowLeaderBoardCategoryPopupAsync();
        }

        protected async Task ShowLeaderBoardCategoryPopupAsync()
        {
            // The token is read from the stage that is current at click time, so the popup is tied
            // to that stage's lifetime.
            var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;

            // The popup receives only the category, which it uses to decide what to show.
            var dto = new Slot272LeaderBoardCategoryPopupDto(Category);
            // An OperationCanceledException from cancelling the stage token is caught and
            // discarded, so the awaited click handler simply ends. Other exceptions are not caught
            // here.
            try
            {
                // Unit is the popup's result type, and nothing is read from it. isUnique is passed
                // as true to the popup manager.
                await _machineOpenPopupManager.OpenPopupAsync<Slot272LeaderBoardCategoryPopupController, Slot272LeaderBoardCategoryPopupDto, Unit>(
                    dto,
                    cancellationToken,
                isUnique: true
                );
            }
            catch (OperationCanceledException) { }
        }
    }
}
