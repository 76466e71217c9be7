using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// The regular game of slot 276: its grid, scatter icons and wild icon.
    /// </summary>
    public class Slot276RegularConfig : ISlot276RegularConfig
    {
        public int ReelCount { get; set; } = 5;

        public int LineCount { get; set; } = 3;

        public List<int> ScatterIcons { get; set; } = new List<int>();

        public int WildIcon { get; set; }
    }
}
