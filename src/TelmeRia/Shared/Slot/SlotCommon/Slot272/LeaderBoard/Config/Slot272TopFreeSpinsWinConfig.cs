using TelmeRia.Shared.Slot.LeaderBoard.Config;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard.Config
{
    /// <summary>
    /// The contest of slot 272's "top free spins win" leaderboard, as the machine's config gives it: the
    /// contest's game subtype and how many high scores it lists.
    /// </summary>
    public class Slot272TopFreeSpinsWinConfig : ILeaderBoardContestConfig
    {
        public int ContestGameSubtypeId { get; set; }

        public int HighScoresLimit { get; set; }
    }
}
