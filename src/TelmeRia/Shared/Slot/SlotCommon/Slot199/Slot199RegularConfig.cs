using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot199
{
    /// <summary>
    /// The regular game of slot 199: the scatter and wheel icons, the wheel card, the static card
    /// shown over the reels, the re-spin card (while it shows, the regular engine's reel is drawn
    /// again from the low icons), and the card icons: suns (the market's currency), the features
    /// bought with them and the features that act at once.
    /// </summary>
    public class Slot199RegularConfig
    {
        public int ScatterIconId { get; set; }
        public int WheelIconId { get; set; }
        public int WheelCardId { get; set; }
        public int OverlayStaticCardId { get; set; }
        public int ReSpinCardId { get; set; }

        public List<int> SunsIcons { get; set; } = new List<int>();
        public List<int> FeaturesIcons { get; set; } = new List<int>();
        public List<int> ImmediateFeaturesIcons { get; set; } = new List<int>();
        public List<int> LowIcons { get; set; } = new List<int>();
    }
}
