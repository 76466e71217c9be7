using System;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot287.Config
{
    /// <summary>
    /// The respins of slot 287: its engines, the plus-spin icons, the emerald and pot icons of
    /// each colour (an id range and its name), the base icons that become a random emerald, the
    /// jackpot progressives and the delays, in milliseconds.
    /// </summary>
    public class Slot287RespinsConfig
    {
        public int[] RespinEngineIndexes { get; set; } = new int[0];
        public int[] PlusSpinIconId { get; set; } = new int[0];

        public int BaseGreenIconId { get; set; }
        public int BaseBlackIconId { get; set; }
        public Tuple<Range, string> GreenEmeraldIcons { get; set; }
        public Tuple<Range, string> BlackEmeraldIcons { get; set; }
        public Tuple<Range, string> GiantGreenEmeraldIcons { get; set; }
        public Tuple<Range, string> GiantBlackEmeraldIcons { get; set; }
        public Tuple<Range, string> AllEmeraldIcons { get; set; }
        public Tuple<Range, string> AllGiantEmeraldIcons { get; set; }
        public Tuple<Range, string> GreenPotIcons { get; set; }
        public Tuple<Range, string> GreenPlusIcons { get; set; }
        public Tuple<Range, string> BlackPotIcons { get; set; }
        public Tuple<Range, string> BlackPlusIcons { get; set; }

        public int JackpotProgressiveId { get; set; }
        public int SuperJackpotProgressiveId { get; set; }
        public float DelayAfterJackpotWin { get; set; }
        public float DelayBeforeRespinsEnd { get; set; }
    }
}
