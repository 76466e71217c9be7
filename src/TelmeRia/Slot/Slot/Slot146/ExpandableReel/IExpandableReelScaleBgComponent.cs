/*
 * Exposes a reel delta and interval actions that scale the scene, with a factor defaulting to 0,
 * and the reels from a list of scales.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal interface IExpandableReelScaleBgComponent
    {
        float ReelDelta { get; }
        AbstractIntervalAction ScaleScene(int scaleFactor = 0);
        AbstractIntervalAction ScaleReels(List<int> scales);
    }
}
