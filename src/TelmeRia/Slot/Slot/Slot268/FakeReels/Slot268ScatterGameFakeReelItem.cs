/*
 * A data holder pairing a free spin amount with a set of fake reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot268.FakeReels
{
    public class Slot268ScatterGameFakeReelItem
    {
        public int FreeSpinAmount { get; set; }
        public List<List<int>> FakeReels { get; set; }
    }
}
