/*
 * Turns one leaderboard processor's raw contest info and win history into UI-ready values, and
 * leaves display to subclasses through abstract hooks. It subscribes to the processor in its
 * constructor and unsubscribes in Dispose. Each info update recomputes the user, prize and
 * high-score data and runs the contest status check. Only then does it call UpdateUiElements and
 * FinishContestInfoUpdate, so the hooks always see fresh properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Contests;
using Slots.Common.Config;

namespace TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui
{
    internal abstract class LeaderBoardUiProcessorBase : ILeaderBoardUiProcessor, IDisposable
    {
        private readonly ILeaderBoardProcessor _processor;

        /// <summary>
        /// Starts from defaults so the properties hold values before the first update.
        /// </summary>
        public LeaderBoardUserInfo UserInfo { get; private set; } = LeaderBoardUserInfo.Default;
        public LeaderBoardPrizeInfo PrizeInfo { get; private set; } = LeaderBoardPrizeInfo.Default;

        public IList<LeaderBoardUserInfo> HighScores { get; private set; } = new List<LeaderBoardUserInfo>();
        public IList<LeaderBoardWinHistoryInfo> WinHistory { get; private set; } = new List<LeaderBoardWinHistoryInfo>();

        public LeaderBoardUiProcessorBase(ILeaderBoardProcessor processor)
        {
            _processor = processor;

            _processor.ContestInfoUpdated += OnContestInfoUpdated;
            _processor.WinHistoryUpdated += OnWinHistoryUpdated;
        }

        /// <summary>
        /// Order matters: the UI hooks run last, after every property has been replaced.
        /// </summary>
        private void OnContestInfoUpdated(ContestInfoResponse info)
        {
            UpdateUserInfo(info);
            UpdatePrizeInfo(info);
            UpdateHighScores(info);
            UpdateContestStatus(info);
            UpdateUiElements();
            FinishContestInfoUpdate();
        }

        private void OnWinHistoryUpdated(IList<WinningHistoryItem> history)
        {
            UpdateWinHistory(history);
            FinishWinHistoryUpdate();
        }

        private void UpdateUserInfo(ContestInfoResponse info)
        {
            // A missing response or user block falls back to Default rather than keeping the
            // previous user.
            if (info == null || info.UserInfoDto == null)
            {
                UserInfo = LeaderBoardUserInfo.Default;
                return;
            }

            UserInfo = GetUserInfo(info.UserInfoDto);
        }

        private LeaderBoardUserInfo GetUserInfo(ContestUserInfoDto info)
        {
            var infoRank = info.Rank;
            var infoValue = info.Value;
            var infoFormattedScore = GetFormattedScore(infoValue);
            var infoFormattedPosition = GetFormattedPosition(infoValue, infoRank);
            return new LeaderBoardUserInfo(info.FirstName, infoRank, infoValue, infoFormattedPosition, infoFormattedScore);
        }

        private LeaderBoardWinHistoryInfo GetWinHistoryInfo(WinningHistoryItem item)
        {
            // ContestEndTs is treated as milliseconds after ConstantsAndOverrides.UnixTime and
            // converted to local time. For example, 60000 gives one minute after that base.
            var time = ConstantsAndOverrides.UnixTime.AddMilliseconds(item.ContestEndTs).ToLocalTime();
            return new LeaderBoardWinHistoryInfo(item.Amount, item.Rank, time);
        }

        private void UpdatePrizeInfo(ContestInfoResponse info)
        {
            // A missing rank becomes -1 and a missing jackpot becomes 0 before the prize lookup.
            var infoRank = info?.UserInfoDto?.Rank ?? -1;
            var infoJackpot = info?.ClientContestInfoDto?.jackpot ?? 0;
            var infoPrize = info.GetPrize(infoRank);
            PrizeInfo = new LeaderBoardPrizeInfo(infoJackpot, infoPrize);
        }

        private void UpdateWinHistory(IList<WinningHistoryItem> history)
        {
            // Replaces the whole list on every update; nothing is merged with older entries.
            WinHistory = history.Select(x => GetWinHistoryInfo(x)).ToList();
        }

        private void UpdateHighScores(ContestInfoResponse info)
        {
            HighScores = GetHighScores(info);
        }

        /// <summary>
        /// Starts true, so the first valid info triggers SetContestInfoVisible(false).
        /// </summary>
        private bool _isContestUpdating = true;

        /// <summary>
        /// Two-state switch that calls SetContestInfoVisible only when the state changes. While
        /// updating, valid info calls it with false and leaves that state. Otherwise, invalid info
        /// calls it with true and re-enters the updating state. Repeated valid or invalid updates
        /// call nothing.
        /// </summary>
        private void UpdateContestStatus(ContestInfoResponse info)
        {
            if (_isContestUpdating)
            {
                if (IsContestInfoValid(info))
                {
                    SetContestInfoVisible(false);
                    _isContestUpdating = false;
                }

                return;
            }

            if (!IsContestInfoValid(info))
            {
                SetContestInfoVisible(true);
                _isContestUpdating = true;
            }
        }

        /// <summary>
        /// Valid means the response, user block and contest block are all present and the user's
        /// rank is non-negative. The Default user rank of -1 fails this check.
        /// </summary>
        private bool IsContestInfoValid(ContestInfoResponse info)
        {
            return info != null &&
                   info.UserInfoDto != null &&
                   info.ClientContestInfoDto != null &&
                   info.UserInfoDto.Rank >= 0;
        }

        private IList<LeaderBoardUserInfo> GetHighScores(ContestInfoResponse info)
        {
            var highScores = new List<LeaderBoardUserInfo>();
            if (info?.HighScores == null)
            {
                return highScores;
            }

            // Entries with a negative rank are dropped and the rest are sorted ascending. For
            // example, ranks 3, -1, 1 give 1 then 3.
            var userInfos = info.HighScores.Where(x => x.Rank >= 0).OrderBy(x => x.Rank).ToList();
            foreach (var userInfoDto in userInfos)
            {
                highScores.Add(GetUserInfo(userInfoDto));
            }

            return highScores;
        }

        public abstract void Subscribe();

        protected abstract void UpdateUiElements();

        protected abstract void FinishContestInfoUpdate();

        protected abstract void FinishWinHistoryUpdate();

        protected abstract string GetFormattedPosition(double score, int rank);

        protected abstract string GetFormattedScore(double score);

        protected abstract void SetContestInfoVisible(bool isVisible);

        /// <summary>
        /// Forces the updating state and calls SetContestInfoVisible(true), so the next valid info
        /// calls it with false again.
        /// </summary>
        public void Win()
        {
            _isContestUpdating = true;
            SetContestInfoVisible(true);
        }

        /// <summary>
        /// Detaches both handlers added in the constructor.
        /// </summary>
        public virtual void Dispose()
        {
            _processor.ContestInfoUpdated -= OnContestInfoUpdated;
            _processor.WinHistoryUpdated -= OnWinHistoryUpdated;
        }
    }
}
