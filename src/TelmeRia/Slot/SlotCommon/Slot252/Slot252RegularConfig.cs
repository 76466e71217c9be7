using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot252
{
    /// <summary>
    /// The regular game of slot 252: its engine and size, the icons that fill it and the giant icons of
    /// its free spins.
    /// </summary>
    public class Slot252RegularConfig
    {
        public int RegularEngineIndex { get; set; }

        public int FreeSpinGiantEngineId { get; set; }

        public int ReelCount { get; set; }

        public int LineCount { get; set; }

        public int ScatterIconId { get; set; }

        public int GiantScatterIconId { get; set; }

        /// <summary>
        /// The plain icons, from which random ones fill the reels.
        /// </summary>
        public IList<int> RegularIconsIds { get; set; } = new List<int>();

        public Range GiantFreeSpinsIconIds { get; set; } = new Range();

        public IList<int> JackpotProgressiveIds { get; set; } = new List<int>();
    }
}
