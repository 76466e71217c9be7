/*
 * Immutable leaderboard row holding a player name, rank and score, plus their display strings.
 */
namespace TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui
{
    public class LeaderBoardUserInfo
    {
        public static readonly string UnknownPlayerName = string.Empty;
        /// <summary>
        /// Default uses rank -1, which the validity check and high-score filtering treat as no
        /// rank, and uses "0" for both display texts.
        /// </summary>
        public static readonly LeaderBoardUserInfo Default = new LeaderBoardUserInfo(UnknownPlayerName, -1, 0, "0", "0");

        public string PlayerName { get; }
        public int Rank { get; }
        public double Score { get; }
        public string FormattedPosition { get; }
        public string FormattedScore { get; }

        /// <summary>
        /// Compares with UnknownPlayerName, which the UI aggregator uses to skip processors that
        /// have no name.
        /// </summary>
        public bool HasPlayerName => PlayerName != UnknownPlayerName;

        public LeaderBoardUserInfo(string playerName, int rank, double score, string formattedPosition, string formattedScore)
        {
            PlayerName = playerName;
            Rank = rank;
            Score = score;
            FormattedPosition = formattedPosition;
            FormattedScore = formattedScore;
        }
    }
}
