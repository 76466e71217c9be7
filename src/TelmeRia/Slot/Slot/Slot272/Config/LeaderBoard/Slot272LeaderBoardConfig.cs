/*
 * Supplies fixed leaderboard timing defaults: contests and contest info refresh every 20000,
 * remaining time every 300, and remote completion is tried 3 times, 1000 apart.
 */
using TelmeRia.Shared.Slot.LeaderBoard.Config;

namespace TelmeRia.Slot.Slot.Slot272.Config.LeaderBoard
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272LeaderBoardConfig : ILeaderBoardConfig
    {
        public int ContestsUpdateInterval { get; set; } = 20000;
        public int ContestsInfoUpdateInterval { get; set; } = 20000;
        public int RemainingTimeUpdateInterval { get; set; } = 300;
        public int RemotelyCompleteTryCount { get; set; } = 3;
        public int RemotelyCompleteTryDelay { get; set; } = 1000;
    }
}
