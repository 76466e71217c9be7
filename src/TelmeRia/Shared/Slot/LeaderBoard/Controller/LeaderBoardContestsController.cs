/*
 * Drives the leaderboard contest cycle on frame-driven timers. It fetches the contest list and win
 * history, then either polls the list until contests exist or starts periodic info and
 * remaining-time updates. When the aggregator reports every contest locally completed, it stops
 * those timers and waits for remote completion. It raises ContestsWin if that completion is
 * reached and then starts over through InitializeContestsAsync. Cancellation from the current
 * stage token ends any step without an error.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.LeaderBoard.Processors;
using Monosyne;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.LeaderBoard.Controller
{
    public class LeaderBoardContestsController : IDisposable
    {
        private readonly IStageHolder _stageHolder;

        private readonly ILeaderBoardConfig _leaderBoardConfig;
        private readonly LeaderBoardProcessorAggregator _processorAggregator;

        private readonly GameTimer _contestsUpdateTimer;
        private readonly GameTimer _contestsInfoUpdateTimer;
        private readonly GameTimer _contestsRemainingTimeUpdateTimer;

        /// <summary>
        /// ContestsReady fires once contests are found and their info has been fetched. ContestsWin
        /// fires only when every contest is confirmed remotely completed.
        /// </summary>
        public event Action ContestsReady;
        public event Action ContestsWin;

        public event Action ContestsInfoUpdated;
        public event Action<double> RemainingTimeUpdate;

        public bool HasContests => _processorAggregator.HasContests;

        public LeaderBoardContestsController(IStageHolder stageHolder,
            ILeaderBoardConfig leaderBoardConfig,
            LeaderBoardProcessorAggregator processorAggregator,
            IFramePulse framePulse)
        {
            _leaderBoardConfig = leaderBoardConfig;
            _stageHolder = stageHolder;

            _processorAggregator = processorAggregator;
            _processorAggregator.ContestsInfoUpdated += OnContestsInfoUpdated;

            // Each timer is created in interval mode from its configured interval and stopped
            // straight away, so it starts only when the contest flow calls Start.
            _contestsUpdateTimer = new GameTimer((float)_leaderBoardConfig.ContestsUpdateInterval, framePulse, GameTimer.TimerMode.Interval);
            _contestsUpdateTimer.Elapsed += OnUpdateContests;
            _contestsUpdateTimer.Stop();

            _contestsInfoUpdateTimer = new GameTimer((float)_leaderBoardConfig.ContestsInfoUpdateInterval, framePulse, GameTimer.TimerMode.Interval);
            _contestsInfoUpdateTimer.Elapsed += OnUpdateContestsInfo;
            _contestsInfoUpdateTimer.Stop();

            _contestsRemainingTimeUpdateTimer = new GameTimer((float)_leaderBoardConfig.RemainingTimeUpdateInterval, framePulse, GameTimer.TimerMode.Interval);
            _contestsRemainingTimeUpdateTimer.Elapsed += OnUpdateContestsRemainingTime;
            _contestsRemainingTimeUpdateTimer.Stop();
        }

        /// <summary>
        /// Entry point of the cycle, and it is also re-run after each contest ends. Win history is
        /// fetched even when the list fetch fails. A failed fetch or an empty contest set starts
        /// only the list polling timer. Success fetches info, starts the info and remaining-time
        /// timers and raises ContestsReady.
        /// </summary>
        public async Task InitializeContestsAsync(System.Threading.CancellationToken token)
        {
            try
            {
                var success = await _processorAggregator.UpdateContestsListAsync(token);
                
                await UpdateWinHistoryAsync(token);

                if (!success || !_processorAggregator.HasContests)
                {
                    _contestsUpdateTimer.Start();
                    return;
                }

                await _processorAggregator.UpdateContestsInfoAsync(token);

                _contestsInfoUpdateTimer.Start();
                _contestsRemainingTimeUpdateTimer.Start();

                ContestsReady?.Invoke();
            }
            catch (OperationCanceledException) { }
        }

        public Task UpdateWinHistoryAsync(System.Threading.CancellationToken token)
        {
            return _processorAggregator.UpdateWinHistoryAsync(token);
        }

        /// <summary>
        /// List polling tick. While the list fetch fails or yields no contests it returns early and
        /// the timer keeps firing. On success it switches from list polling to info and
        /// remaining-time polling, as InitializeContestsAsync does. A cancelled tick leaves the
        /// timers untouched.
        /// </summary>
        private async void OnUpdateContests()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            try
            {
                var success = await _processorAggregator.UpdateContestsListAsync(token);

                await UpdateWinHistoryAsync(token);

                if (!success || !_processorAggregator.HasContests)
                {
                    return;
                }

                await _processorAggregator.UpdateContestsInfoAsync(token);
            }
            catch (OperationCanceledException) { return; }

            _contestsUpdateTimer.Stop();
            _contestsInfoUpdateTimer.Start();
            _contestsRemainingTimeUpdateTimer.Start();

            ContestsReady?.Invoke();
        }

        private async void OnUpdateContestsInfo()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;
            try
            {
                await _processorAggregator.UpdateContestsInfoAsync(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Reports the longest remaining time, in milliseconds, on each tick. Once all contests are
        /// locally done it stops both timers first, so no ticks arrive during the remote wait, and
        /// then restarts the cycle. If cancelled, the timers stay stopped.
        /// </summary>
        private async void OnUpdateContestsRemainingTime()
        {
            RemainingTimeUpdate?.Invoke(_processorAggregator.RemainingTime);

            if (_processorAggregator.IsContestsLocallyCompleted)
            {
                _contestsInfoUpdateTimer.Stop();
                _contestsRemainingTimeUpdateTimer.Stop();

                try
                {
                    var token = _stageHolder.CurrentStage.StageCancellationToken;
                    await _processorAggregator.WaitWhileContestsAreRemotelyCompleted(token);
                    if (_processorAggregator.IsContestsRemotelyCompleted)
                    {
                        ContestsWin?.Invoke();
                    }

                    // Restarts the cycle whether or not the win was confirmed.
                    await InitializeContestsAsync(token);
                }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Re-raises the aggregator's info event to this controller's subscribers.
        /// </summary>
        private void OnContestsInfoUpdated()
        {
            ContestsInfoUpdated?.Invoke();
        }

        /// <summary>
        /// Stops the timers and removes every handler this object attached, including the one on
        /// the aggregator.
        /// </summary>
        public void Dispose()
        {
            _contestsUpdateTimer.Stop();
            _contestsInfoUpdateTimer.Stop();
            _contestsRemainingTimeUpdateTimer.Stop();

            _contestsUpdateTimer.Elapsed -= OnUpdateContests;
            _contestsInfoUpdateTimer.Elapsed -= OnUpdateContestsInfo;
            _contestsRemainingTimeUpdateTimer.Elapsed -= OnUpdateContestsRemainingTime;

            _processorAggregator.ContestsInfoUpdated -= OnContestsInfoUpdated;
        }
    }
}
