/*
 * Exposes leaderboard timings as integers: the update intervals for contests, contest info and
 * remaining time, plus the try count and delay for remote completion.
 */
namespace TelmeRia.Shared.Slot.LeaderBoard.Config
{
    public interface ILeaderBoardConfig
    {
        int ContestsUpdateInterval { get; }
        
        int ContestsInfoUpdateInterval { get; }
        
        int RemainingTimeUpdateInterval { get; }
        
        int RemotelyCompleteTryCount { get; }
        
        int RemotelyCompleteTryDelay { get; }
    }
}
