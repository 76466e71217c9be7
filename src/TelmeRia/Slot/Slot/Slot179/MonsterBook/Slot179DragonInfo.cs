/*
 * Holds one dragon's id, feed price, progress counters and four animations; IncreaseProgress adds
 * one point at a time and never lets progress pass ProgressSize.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot179.MonsterBook
{
    internal class Slot179DragonInfo
    {
        public int Id;
        public int CurrentProgress;
        public int ProgressSize;
        public int FeedPrice;

        public AbstractIntervalAction ShowAnimation;
        public AbstractIntervalAction IdleAnimation;
        public AbstractIntervalAction FeedAnimation;
        public AbstractIntervalAction GrowAnimation;

        public bool IsCompleted => CurrentProgress >= ProgressSize;

        public void IncreaseProgress()
        {
            // For example, with ProgressSize 3 and CurrentProgress 3, this raises it to 4, then
            // clamps it back to 3, so IsCompleted stays true.
            CurrentProgress++;
            if (CurrentProgress >= ProgressSize)
            {
                CurrentProgress = ProgressSize;
            }
        }
    }
}
