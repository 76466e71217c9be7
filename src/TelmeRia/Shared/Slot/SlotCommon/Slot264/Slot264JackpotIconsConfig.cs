using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot264
{
    /// <summary>
    /// The jackpot icons of slot 264 and the progressive jackpots they win.
    /// </summary>
    public class Slot264JackpotIconsConfig : IJackpotIconsConfig
    {
        public int JackpotCount { get; set; }

        public IList<int> IconJackpotIds { get; set; } = new List<int>();

        public IList<int> ProgressiveJackpotIds { get; set; } = new List<int>();
    }
}
