/*
 * Three leaderboard categories with explicit integer values 0 to 2.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard
{
    public enum Slot272LeaderBoardCategory
    {
        MostFreeSpins = 0,
        TopFreeSpinsWin = 1,
        MostBattlesWon = 2
    }
}
