/*
 * Internal event payload for the end of a bonus. It carries a free-spins mode id, a free-spins
 * count and the current progress, each set once in the constructor.
 */
namespace TelmeRia.Slot.SlotCommon.Slot231
{
    internal class Slot231Events
    {
        public class BonusFinish
        {
            public int FreeSpinsModeId { get; }

            public int FreeSpinsCount { get; }

            public int CurrentProgress { get; }

            public BonusFinish(int freeSpinsModeId, int freeSpinsCount, int currentProgress)
            {
                FreeSpinsModeId = freeSpinsModeId;
                FreeSpinsCount = freeSpinsCount;
                CurrentProgress = currentProgress;
            }
        }
    }
}
