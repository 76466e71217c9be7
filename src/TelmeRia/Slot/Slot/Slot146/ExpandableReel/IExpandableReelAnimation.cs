/*
 * Builds one interval action that animates reels from a reel count, an icon position, a symbol
 * size and a list of scales.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal interface IExpandableReelAnimation
    {
        AbstractIntervalAction GetReelAnimation(int reelCount, Vector2D iconPos, Vector2D symbolSize, List<int> scales);
    }
}
