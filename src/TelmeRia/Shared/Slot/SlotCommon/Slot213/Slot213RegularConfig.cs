using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot213
{
    /// <summary>
    /// The regular game of slot 213: its rock icons (plain, jackpot, transparent) and the overlay
    /// states in which a rock is deleted or blown up, the red tornado, scatter, scatter wild and wild
    /// icons, and the low icons the rocks may be swapped for.
    /// </summary>
    public class Slot213RegularConfig
    {
        public int RockIcon { get; set; }
        public int RockIconJackpot { get; set; }
        public int TransparentIcon { get; set; }
        public int RockDeleteState { get; set; }
        public int DestroyRockState { get; set; }

        public int RedTornadoIcon { get; set; }
        public int ScatterIconId { get; set; }
        public int ScatterWildIcon { get; set; }
        public int WildIcon { get; set; }

        public List<int> LowIcons { get; set; } = new List<int>();
    }
}
