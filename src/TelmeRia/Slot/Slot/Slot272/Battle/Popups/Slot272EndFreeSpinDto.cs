/*
 * Immutable carrier of end-of-free-spins results: total win amount, spin count, leaderboard flag
 * and killed-monster count. All are set once in the constructor and read by the end popup
 * controller.
 */
namespace TelmeRia.Slot.Slot.Slot272.Battle.Popups
{
    internal class Slot272EndFreeSpinDto
    {
        public double FreeSpinsAmount { get; }
        public int TotalFreeSpins { get; }
        public bool IsLeaderBoardActive { get; }
        public int KilledMonstersCount { get; }

        public Slot272EndFreeSpinDto(double freeSpinsAmount, int totalFreeSpins, bool isLeaderBoardActive, int killedMonstersCount)
        {
            FreeSpinsAmount = freeSpinsAmount;
            TotalFreeSpins = totalFreeSpins;
            IsLeaderBoardActive = isLeaderBoardActive;
            KilledMonstersCount = killedMonstersCount;
        }
    }
}
