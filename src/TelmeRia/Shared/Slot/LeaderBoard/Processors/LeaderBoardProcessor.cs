/*
 * Picks the leaderboard contest for the configured game subtype, fetches its details, and raises
 * events with the contest info and the filtered win history. UpdateContest must select a
 * sub-contest before UpdateContestInfoAsync does anything. That call stores the remaining time
 * sent by the server and the moment it arrived. TimeToFinish then counts down locally from those
 * two values, while IsRemotelyCompleted looks only at the last server value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using Core;
using Slots.Common.API.Model.Contests;
using Slots.Common.Helpers;
using Slots.Common.Lobby;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.LeaderBoard.Processors
{
    public class LeaderBoardProcessor : ILeaderBoardProcessor
    {
        public event Action<ContestInfoResponse> ContestInfoUpdated;
        public event Action<IList<WinningHistoryItem>> WinHistoryUpdated;

        public bool HasContest => _subContestId > 0;
        public bool IsLocallyCompleted => HasContest && TimeToFinish.TotalMilliseconds < 0;
        public bool IsRemotelyCompleted => _timeToFinish < 0;
        /// <summary>
        /// Server time minus the time elapsed since the last info update: a ttf of 60000 ms
        /// received 15 s ago gives 45 s. Until UpdateContestInfoAsync has run, _updateTime is
        /// default(DateTime), so the result is far below zero.
        /// </summary>
        public TimeSpan TimeToFinish => TimeSpan.FromMilliseconds(_timeToFinish) - (DateTime.UtcNow - _updateTime);

        private readonly ILeaderBoardContestConfig _config;
        private readonly ContestService _contestService;
        private readonly Slots.Common.IGameSession _gameSession;

        private DateTime _updateTime;
        private long _timeToFinish;
        private int _subContestId;

        public LeaderBoardProcessor(
            ILeaderBoardContestConfig config, 
            ContestService contestService,
            Slots.Common.IGameSession gameSession)
        {
            _config = config;
            _contestService = contestService;
            _gameSession = gameSession;
        }

        public bool UpdateContest(IEnumerable<ContestUserListResponse> contests)
        {
            // The first acceptable contest in the sequence's order wins, and later matches are
            // ignored.
            var contest = contests.FirstOrDefault(x => IsAcceptableContest(x));
            // When no contest is acceptable, the selection is cleared and the method returns
            // false, even if a contest was selected before.
            if (contest == null)
            {
                _subContestId = 0;
                return false;
            }
            // Returns true only when a different sub-contest id is now selected.
            if (_subContestId == contest.ContestListEntity.SubContestId)
                return false;
            _subContestId = contest.ContestListEntity.SubContestId;
            return true;
        }

        public void UpdateWinHistory(IEnumerable<WinningHistoryItem> history)
        {
            var acceptableItems = history.Where(x => IsAcceptableWinHistoryItem(x));
            var orderedItems = acceptableItems
                                       .OrderByDescending(x => x.ContestEndTs)
                                       .ToList();
            // Items are ordered newest ContestEndTs first. The event still fires with an empty
            // list when no item passes the filter.
            WinHistoryUpdated?.Invoke(orderedItems);
        }

        private bool IsAcceptableContest(ContestUserListResponse contest)
        {
            var gameSubTypeId = _config.ContestGameSubtypeId;
            // A contest needs a positive Ttf and a subtype list that contains the configured
            // subtype id.
            return contest.ContestListEntity.Ttf > 0 &&
                   contest.ContestListEntity.GameSubtypeId.Contains(gameSubTypeId);
        }

        private bool IsAcceptableWinHistoryItem(WinningHistoryItem item)
        {
            var gameSubTypeId = _config.ContestGameSubtypeId;
            return item.GameSubType.Contains(gameSubTypeId);
        }

        public async Task UpdateContestInfoAsync(CancellationToken token)
        {
            if (!HasContest)
                return;

            var subTypeId = _config.ContestGameSubtypeId;
            var contestInfoEntity = await _contestService
                                    .GetContestsInfoAsync(subTypeId, _subContestId, _gameSession.CurrentLevel, _config.HighScoresLimit)
                                    .WithCancellation(token);
            
            // A null result throws AppException and leaves the stored time and update stamp
            // unchanged.
            if(contestInfoEntity == null)
                throw new AppException($"GetContestsInfoAsync() returns null");

            _updateTime = DateTime.UtcNow;
            _timeToFinish = contestInfoEntity.ClientContestInfoDto.ttf;
            ContestInfoUpdated?.Invoke(contestInfoEntity);
        }
    }
}
