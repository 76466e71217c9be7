/*
 * Reel and line counts, a mutable list of scatter icons, and the wild icon.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    public interface ISlot276RegularConfig
    {
        int ReelCount { get; }
        int LineCount { get; }
        List<int> ScatterIcons { get; }
        int WildIcon { get; }
    }
}
