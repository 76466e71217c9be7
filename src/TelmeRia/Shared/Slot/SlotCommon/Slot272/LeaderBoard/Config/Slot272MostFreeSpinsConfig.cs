using TelmeRia.Shared.Slot.LeaderBoard.Config;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard.Config
{
    /// <summary>
    /// The contest of slot 272's "most free spins" leaderboard, as the machine's config gives it: the
    /// contest's game subtype and how many high scores it lists.
    /// </summary>
    public class Slot272MostFreeSpinsConfig : ILeaderBoardContestConfig
    {
        public int ContestGameSubtypeId { get; set; }

        public int HighScoresLimit { get; set; }
    }
}
