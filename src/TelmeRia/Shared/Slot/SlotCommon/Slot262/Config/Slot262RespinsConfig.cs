using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    /// <summary>
    /// The respins of slot 262, with the scatter popup delays and the pot icons: the pot range and
    /// each jackpot's icon range with its name.
    /// </summary>
    public class Slot262RespinsConfig : ISlot262RespinsConfig, ISlot262ScatterConfig, ISlot262PotsConfig
    {
        public int ForceFinishMultiplier { get; set; }

        public int RespinCounterUpdateDelay { get; set; }

        public int RespinRetriggerDelay { get; set; }

        public int DelayBeforeWinUpdate { get; set; }

        public int ScatterPopupCloseDelay { get; set; }

        public int ScatterPopupShowUnselectedItemDelay { get; set; }

        public Tuple<Range, string> PotIconIds { get; set; } = Tuple.Create(new Range(0, -1), string.Empty);

        public List<Tuple<Range, string>> AllJackpots { get; set; } = new List<Tuple<Range, string>>();

        /// <summary>
        /// The pot icons followed by the icons of every jackpot.
        /// </summary>
        public IList<int> AllPotAndJackpotsIcons =>
            PotIconIds.Item1.ToList().Concat(AllJackpots.SelectMany(jackpot => jackpot.Item1.ToList())).ToList();
    }
}
