using System;
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.SlotCommon.Slot252
{
    /// <summary>
    /// The respins of slot 252. Each pearl kind is the range of its icon ids and its name; the giant
    /// respins play on the reels of GiantReelBounds when the response's game stage is
    /// GiantRespinsGameStage. Zones are unlocked one after another, each with its engines; delays are in
    /// milliseconds.
    /// </summary>
    public class Slot252RespinsConfig
    {
        public int EmptyIconId { get; set; }
        public int GiantEmptyIconId { get; set; }
        public int WhitePearlFakeIconId { get; set; }
        public int GiantWhitePearlFakeIconId { get; set; }

        public Tuple<Range, string> WhitePearlIconIds { get; set; }
        public Tuple<Range, string> BlackPearlIconIds { get; set; }
        public Tuple<Range, string> MiniJackpotIconIds { get; set; }
        public Tuple<Range, string> MinorJackpotIconIds { get; set; }
        public Tuple<Range, string> MajorJackpotIconIds { get; set; }
        public Tuple<Range, string> GiantWhitePearlIconIds { get; set; }
        public Tuple<Range, string> GiantMiniJackpotIconIds { get; set; }
        public Tuple<Range, string> GiantMinorJackpotIconIds { get; set; }
        public Tuple<Range, string> GiantMajorJackpotIconIds { get; set; }

        public int GiantRespinsGameStage { get; set; }
        public Rectangle GiantReelBounds { get; set; }

        public int RespinFirstUnLockedZoneId { get; set; }
        public int RespinFirstLockedZoneId { get; set; }

        /// <summary>
        /// The engines of each zone, by zone id in increasing order.
        /// </summary>
        public SortedDictionary<int, IList<int>> EnginesByZoneId { get; set; } = new SortedDictionary<int, IList<int>>();

        /// <summary>
        /// The engines whose filling wins each mega jackpot, by the jackpot's progressive id.
        /// </summary>
        public IDictionary<int, IList<int>> EnginesByMegaJackpotProgressiveId { get; set; } = new Dictionary<int, IList<int>>();

        public IList<int> MegaJackpotProgressiveIds { get; set; } = new List<int>();

        public int RespinCounterUpdateDelay { get; set; }
        public int RespinRetriggerDelay { get; set; }
        public int DelayBeforeRespinsEnd { get; set; }
        public int TotalWinAnimationDuration { get; set; }
    }
}
