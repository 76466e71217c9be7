/*
 * Reel and line counts, the regular engine index, scatter and frame icon ids, and progressive
 * jackpot ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    public interface ISlot262RegularConfig
    {
        int ReelCount { get; }
        int LineCount { get; }
        int RegularEngineIndex { get; }
        int ScatterIconId { get; }
        int FrameIconId { get; }
        IList<int> JackpotProgressiveIds { get; }
    }
}
