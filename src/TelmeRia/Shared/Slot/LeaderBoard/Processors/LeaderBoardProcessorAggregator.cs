/*
 * Fans contest operations out to every leaderboard processor and combines their state. The
 * completion and contest predicates hold only when all processors agree, and remaining time is the
 * largest of theirs. Each fetch turns a null service result into an AppException, which is logged
 * and swallowed, while cancellation passes through to the caller. LeaderBoardContestsController
 * calls the list, history and info updates in that order, and calls
 * WaitWhileContestsAreRemotelyCompleted after local completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using Slots.Common;
using Slots.Common.API.Model.Contests;
using Slots.Common.Helpers;
using Slots.Common.Lobby;
using Slots.Common.Utils;

namespace TelmeRia.Shared.Slot.LeaderBoard.Processors
{
    public class LeaderBoardProcessorAggregator
    {
        private static XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(LeaderBoardProcessorAggregator));

        private readonly ILeaderBoardConfig _leaderBoardConfig;

        private readonly ContestService _contestService;
        private readonly IGameSession _gameSession;

        private readonly IReadOnlyList<ILeaderBoardProcessor> _processors;

        public event System.Action ContestsInfoUpdated;

        public LeaderBoardProcessorAggregator(ILeaderBoardConfig leaderBoardConfig,
            ContestService contestService,
            IGameSession gameSession,
            IEnumerable<ILeaderBoardProcessor> processors)
        {
            _leaderBoardConfig = leaderBoardConfig;

            _contestService = contestService;
            _gameSession = gameSession;

            // Copied to a list once, so the processor set is fixed for this object's life.
            _processors = processors.ToList();
        }

        public bool HasContests => _processors.All(x => x.HasContest);
        public bool IsContestsLocallyCompleted => _processors.All(x => x.IsLocallyCompleted);
        public bool IsContestsRemotelyCompleted => _processors.All(x => x.IsRemotelyCompleted);
        /// <summary>
        /// Milliseconds. For example, processors with 30 s and 90 s left give 90000.
        /// </summary>
        public double RemainingTime => _processors.Max(x => x.TimeToFinish.TotalMilliseconds);

        public async Task<bool> UpdateContestsListAsync(CancellationToken token)
        {
            try
            {
                var contests = await _contestService.GetContestsAsync(_gameSession.CurrentLevel, 1).WithCancellation(token);
                if (contests == null)
                {
                    throw new AppException($"{nameof(_contestService.GetContestsAsync)}() returns null");
                }
                
                // True only if every processor accepts the list. All stops at the first false, so
                // the processors after it are not handed the list in that case.
                return _processors.All(x => x.UpdateContest(contests));
            }
            catch (AppException e)
            {
                Log.Error($"{nameof(UpdateContestsListAsync)}() FAILED", e);
                return false;
            }
        }

        public async Task UpdateWinHistoryAsync(CancellationToken token)
        {
            try
            {
                var history = await _contestService.GetWinningsAsync().WithCancellation(token);
                if (history == null)
                {
                    throw new AppException($"{nameof(_contestService.GetWinningsAsync)}() returns null");
                }

                // Every processor receives the same history list.
                _processors.ForEach(x => x.UpdateWinHistory(history));
            }
            catch (AppException e)
            {
                Log.Error($"{nameof(UpdateWinHistoryAsync)}() FAILED", e);
            }
        }

        public async Task UpdateContestsInfoAsync(CancellationToken token)
        {
            try
            {
                // Processors update one after another. An AppException from one skips the
                // remaining processors and the event, so ContestsInfoUpdated fires only after all
                // of them succeed.
                foreach (var processor in _processors)
                {
                    await processor.UpdateContestInfoAsync(token);
                }

                ContestsInfoUpdated?.Invoke();
            }
            catch (AppException e)
            {
                Log.Error($"{nameof(UpdateContestsInfoAsync)}() FAILED", e);
            }
        }

        /// <summary>
        /// Polls info up to RemotelyCompleteTryCount times, waiting RemotelyCompleteTryDelay after
        /// each attempt that does not find all contests remotely completed. For example, a count of
        /// 3 with no completion gives three fetches and three delays, and a count of 0 fetches
        /// nothing. The method returns the same way on success and on exhaustion, so callers check
        /// IsContestsRemotelyCompleted afterwards.
        /// </summary>
        public async Task WaitWhileContestsAreRemotelyCompleted(CancellationToken token)
        {
            var count = _leaderBoardConfig.RemotelyCompleteTryCount;
            for (var i = 0; i < count; i++)
            {
                try
                {
                    await UpdateContestsInfoAsync(token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }

                if (IsContestsRemotelyCompleted)
                {
                    break;
                }

                await Task.Delay(_leaderBoardConfig.RemotelyCompleteTryDelay, token);
            }
        }
    }
}
