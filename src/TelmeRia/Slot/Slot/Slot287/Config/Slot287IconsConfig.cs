using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot287.Config
{
    /// <summary>
    /// The icons of slot 287: regular ones (an id range from first to last), scatters, the empty
    /// cell, the cash and sticky icons, and IconsMapping, which tells the icon enumerator what
    /// to show in place of an icon.
    /// </summary>
    public class Slot287IconsConfig
    {
        public int EmptyIconId { get; set; }
        public int ScatterIconId { get; set; }
        public int GiantScatterIconId { get; set; }
        public int[] RegularIconIds { get; set; } = new int[0];
        public int[] LandingIconsIds { get; set; } = new int[0];
        public int[] NonReplaceableIconsIds { get; set; } = new int[0];
        public int[] GiantCashIconIds { get; set; } = new int[0];
        public int[] CashStickyIconsIds { get; set; } = new int[0];
        public int StickyFrameIconId { get; set; }
        public int StickyCashIconId { get; set; }
        public int LastGreenBigIconId { get; set; }
        public Dictionary<int, int> IconsMapping { get; set; } = new Dictionary<int, int>();
    }
}
