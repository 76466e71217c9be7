/*
 * Groups the three contest configurations this slot uses: most free spins, top free spins win and
 * most battles won. Each is created once per instance and exposed read-only through the shared
 * contest interface.
 */
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard.Config;

namespace TelmeRia.Slot.Slot.Slot272.Config.LeaderBoard
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272LeaderBoardContestConfig
    {
        public ILeaderBoardContestConfig MostFreeSpinsConfig { get; } = new Slot272MostFreeSpinsConfig();
        public ILeaderBoardContestConfig TopFreeSpinsWinConfig { get; } = new Slot272TopFreeSpinsWinConfig();
        public ILeaderBoardContestConfig MostBattlesWonConfig { get; } = new Slot272MostBattlesWonConfig();
    }
}
