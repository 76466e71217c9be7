/*
 * Connects the slot's leaderboard panel to contest updates, the feature bet and the footer.
 * Contest events are subscribed in the constructor. Panel setup, footer and button subscriptions
 * and contest initialization happen in InitializeLeaderBoardPanelAsync, which must run before the
 * panel reacts to clicks or footer changes. Activating or deactivating the panel flips the feature
 * bet on the bet manager. Contest events refresh the prize pool, player name and remaining time
 * text, and the win-history button opens a popup. Dispose detaches the controller's own handlers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.LeaderBoard.Controller;
using TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot256.FeatureBet;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Controller
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272LeaderBoardController : IDisposable
    {
        private readonly ILeaderBoardUiConfig _config;

        private readonly Slot256BetManager _betManager;
        private readonly ISpinStopFooter _footer;

        private readonly Slots.Common.StagesBase.IStageHolder _stageHolder;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        private readonly LeaderBoardContestsController _contestsController;

        private readonly ISlot272LeaderBoardPanelDecorator _leaderBoardPanelDecorator;
        private readonly ISlot272LeaderBoardPanel _leaderBoardPanel;

        private readonly LeaderBoardUiProcessorAggregator _uiProcessorAggregator;
        

        public Slot272LeaderBoardController(
            ILeaderBoardUiConfig config,
            Slot256BetManager betManager,
            ISpinStopFooter footer,
            Slots.Common.StagesBase.IStageHolder stageHolder,
            IMachineOpenPopupManager machineOpenPopupManager,
            IResponseProvider<SpinResponse> responseProvider,
            LeaderBoardContestsController contestsController,
            ISlot272LeaderBoardPanelDecorator leaderBoardPanelDecorator,
            ISlot272LeaderBoardPanel leaderBoardPanel, 
            LeaderBoardUiProcessorAggregator uiProcessorAggregator)
        {
            _config = config;

            _betManager = betManager;
            _footer = footer;

            _stageHolder = stageHolder;
            _machineOpenPopupManager = machineOpenPopupManager;
            _responseProvider = responseProvider;

            _contestsController = contestsController;
            // Contest handlers are attached at construction, before the panel is initialized, and
            // Dispose detaches them.
            _contestsController.ContestsWin += OnContestsWin;
            _contestsController.ContestsInfoUpdated += OnContestsInfoUpdated;
            _contestsController.RemainingTimeUpdate += OnContestsRemainingTimeUpdate;

            _leaderBoardPanelDecorator = leaderBoardPanelDecorator;
            _leaderBoardPanel = leaderBoardPanel;

            _uiProcessorAggregator = uiProcessorAggregator;
        }

        public async Task InitializeLeaderBoardPanelAsync(CancellationToken token)
        {
            await _leaderBoardPanelDecorator.InitializeLeaderBoardPanelAsync(token);
            // If the token was cancelled during decorator setup, this stops before any panel state
            // or subscription changes.
            token.ThrowIfCancellationRequested();

            // The panel's active state starts in step with the feature bet, so a bet already
            // enabled shows as activated.
            if (_betManager.IsFeatureBetEnabled)
                _leaderBoardPanel.Activate();
            else
                _leaderBoardPanel.Deactivate();

            // From here on, panel touchability follows the footer's big-button enable state.
            _footer.OnBigButtonsEnableChanged += EnableLeaderBoardPanel;

            // Counters start at prize pool "0", an empty player name and zero remaining time until
            // contest info arrives.
            ResetCounters();

            // The panel stays hidden while the current response still has free spins or is a
            // bonus.
            if (CanShowLeaderBoard())
                ShowLeaderBoardPanel();
            else
                HideLeaderBoardPanel();

            SubscribeButtons();
            // Contests are initialized last, after buttons and aggregator subscriptions are in
            // place.
            await _contestsController.InitializeContestsAsync(token);
        }

        private void ResetCounters()
        {
            _leaderBoardPanel.PrizePoolText = "0";
            _leaderBoardPanel.PlayerNameText = string.Empty;
            _leaderBoardPanel.TimeRemainingText = 0.0.ToTimeString();
        }

        private void OnContestsWin()
        {
            _uiProcessorAggregator.Win();

            // After the win is processed, counters return to their defaults when no contests
            // remain.
            if (!_contestsController.HasContests)
                ResetCounters();
        }

        private void OnContestsInfoUpdated()
        {
            _leaderBoardPanel.PlayerNameText = _uiProcessorAggregator.PlayerName;
            _leaderBoardPanel.PrizePoolText = _uiProcessorAggregator.PrizePool.ToCommaSeparatedString();
        }

        private void OnContestsRemainingTimeUpdate(double time)
        {
            // Negative remaining time is clamped, so -1.5 is shown as zero time.
            if (time < 0.0)
                time = 0.0;
            _leaderBoardPanel.TimeRemainingText = time.ToTimeString();
        }

        private bool CanShowLeaderBoard() => _responseProvider.Current.FreeSpins.Count == 0 && !_responseProvider.Current.IsBonus;

        public void ShowLeaderBoardPanel() => _leaderBoardPanel.Show();

        public void HideLeaderBoardPanel() => _leaderBoardPanel?.Hide();

        private void EnableLeaderBoardPanel(bool isEnabled) => _leaderBoardPanel.SetTouchable(isEnabled);

        private void SubscribeButtons()
        {
            _leaderBoardPanel.ActivateButtonClicked += OnActivateButtonClicked;
            _leaderBoardPanel.DeactivateButtonClicked += OnDeactivateButtonClicked;
            _leaderBoardPanel.WinHistoryButtonClicked += OnWinHistoryButtonClicked;
            _uiProcessorAggregator.Subscribe();
        }

        private void OnActivateButtonClicked()
        {
            // The feature bet and the panel state are changed together, keeping them matched as at
            // initialization.
            _betManager.IsFeatureBetEnabled = true;
            _leaderBoardPanel.Activate();
        }

        private void OnDeactivateButtonClicked()
        {
            _betManager.IsFeatureBetEnabled = false;
            _leaderBoardPanel.Deactivate();
        }

        private async void OnWinHistoryButtonClicked()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            // The popup opens on the default category, with the configured top position and
            // history counts (3 and 3 in Slot272LeaderBoardUiConfig).
            var data = new Slot272LeaderBoardWinHistoryPopupDto(default(Slot272LeaderBoardCategory), _config.TopPositionCount, _config.WinHistoryItemsCount);

            try
            {
                // The current stage's token is passed in. A cancelled popup ends quietly, while
                // other exceptions are not caught in this handler.
                await _machineOpenPopupManager.OpenPopupAsync<Slot272LeaderBoardWinHistoryPopupController,
                    Slot272LeaderBoardWinHistoryPopupDto, Unit>(data, token, BlockingActionCommandType.LeaderBoardHistory, true);
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
        }

        /// <summary>
        /// Removing a handler that was never added has no effect, so Dispose works whether or not
        /// initialization ran.
        /// </summary>
        public void Dispose()
        {
            _contestsController.ContestsWin -= OnContestsWin;
            _contestsController.ContestsInfoUpdated -= OnContestsInfoUpdated;
            _contestsController.RemainingTimeUpdate -= OnContestsRemainingTimeUpdate;
            _leaderBoardPanel.ActivateButtonClicked -= OnActivateButtonClicked;
            _leaderBoardPanel.DeactivateButtonClicked -= OnDeactivateButtonClicked;
            _leaderBoardPanel.WinHistoryButtonClicked -= OnWinHistoryButtonClicked;
            _footer.OnBigButtonsEnableChanged -= EnableLeaderBoardPanel;
        }
    }
}
