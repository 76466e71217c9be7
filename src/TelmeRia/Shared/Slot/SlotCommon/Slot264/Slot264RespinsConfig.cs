using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    /// <summary>
    /// The respins of slot 264. For each respin engine: the global index of its first icon place
    /// and the index of the engine it is paired with; the icon that stands on the reels in place of
    /// an icon already transformed (the spin's transfer feature holds the real one).
    /// </summary>
    public class Slot264RespinsConfig : ISlot262RespinsConfig
    {
        public int ForceFinishMultiplier { get; set; }

        public int RespinCounterUpdateDelay { get; set; }

        public int RespinRetriggerDelay { get; set; }

        public int DelayBeforeWinUpdate { get; set; }

        public IDictionary<int, int> RespinEnginesStartIndexes { get; set; } = new Dictionary<int, int>();

        public IDictionary<int, int> ReelEnginePairIndexes { get; set; } = new Dictionary<int, int>();

        public int AlreadyTrasformedIconId { get; set; }
    }
}
