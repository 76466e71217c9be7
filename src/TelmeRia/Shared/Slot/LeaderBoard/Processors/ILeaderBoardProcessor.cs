/*
 * Tracks leaderboard contest state. UpdateContest takes contest user lists and returns a bool,
 * UpdateWinHistory takes history items, and UpdateContestInfoAsync runs with a token. Two events
 * pass contest info and win history. Flags report whether a contest exists and whether it is
 * complete locally or remotely, and TimeToFinish gives a TimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.API.Model.Contests;

namespace TelmeRia.Shared.Slot.LeaderBoard.Processors
{
    public interface ILeaderBoardProcessor
    {
        event Action<ContestInfoResponse> ContestInfoUpdated;
        event Action<IList<WinningHistoryItem>> WinHistoryUpdated;
        bool HasContest { get; }
        bool IsLocallyCompleted { get; }
        bool IsRemotelyCompleted { get; }
        TimeSpan TimeToFinish { get; }
        bool UpdateContest(IEnumerable<ContestUserListResponse> contests);
        void UpdateWinHistory(IEnumerable<WinningHistoryItem> history);
        Task UpdateContestInfoAsync(CancellationToken token);
    }
}
