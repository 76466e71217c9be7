/*
 * Plain regular-game settings. The fake reel layouts for two free-spins modes stay null unless
 * set. Regular icons 3 to 11 sit after scatter 1 and wild 2.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot189
{
    public class Slot189RegularConfig
    {
        public List<List<int>> FreeSpinsFirstModeFakeReels { get; set; }
        public List<List<int>> FreeSpinsSecondModeFakeReels { get; set; }

        public int ScatterIconId { get; set; } = 1;
        public int WildIconId { get; set; } = 2;
        public int RegularIconsStartId { get; set; } = 3;
        public int RegularIconsEndId { get; set; } = 11;
    }
}
