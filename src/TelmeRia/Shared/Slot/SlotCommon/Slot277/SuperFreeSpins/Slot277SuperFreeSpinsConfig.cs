using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.SuperFreeSpins
{
    /// <summary>
    /// The super free spins of slot 277: the mode ids of each of the four packs and the settings
    /// of each super free-spin type.
    /// </summary>
    public class Slot277SuperFreeSpinsConfig
    {
        public IList<int> FreeSpinsWinsPackIds { get; set; } = new List<int>();
        public IList<int> FreeSpinsSpinsPackIds { get; set; } = new List<int>();
        public IList<int> FreeSpinsWildsPackIds { get; set; } = new List<int>();
        public IList<int> FreeSpinsBoxesPackIds { get; set; } = new List<int>();

        public IList<Slot277SuperFreeSpinsType> SuperFreeSpinTypes { get; set; } = new List<Slot277SuperFreeSpinsType>();
    }
}
