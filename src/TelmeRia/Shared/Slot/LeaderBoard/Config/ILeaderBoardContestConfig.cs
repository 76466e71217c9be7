/*
 * Gives the contest game subtype id and the limit on high scores.
 */
namespace TelmeRia.Shared.Slot.LeaderBoard.Config
{
    public interface ILeaderBoardContestConfig
    {
        int ContestGameSubtypeId { get; }
        
        int HighScoresLimit { get; }
    }
}
