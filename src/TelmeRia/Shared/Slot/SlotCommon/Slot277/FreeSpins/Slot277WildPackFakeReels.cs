using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins
{
    /// <summary>
    /// The fake reels (a list of lines) that the wilds pack of slot 277 spins with for a wilds count.
    /// </summary>
    public class Slot277WildPackFakeReels
    {
        public int WildsCount { get; set; }
        public List<List<int>> FakeReels { get; set; } = new List<List<int>>();
    }
}
