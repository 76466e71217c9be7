/*
 * An icon enumerator that can switch nudging on or off for each reel index.
 */
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot124
{
    public interface IIconMovingEnumerator : IIconEnumerator
    {
        void SetNudgingActive(int reelIndex, bool isActive);
	}
}
