using System;
using TelmeRia.Slot.SlotCommon.Slot150;

namespace TelmeRia.Slot.SlotCommon.Slot118
{
    /// <summary>
    /// Slot118's fixed data.
    /// </summary>
    internal static class Slot118Constants
    {
        /// <summary>
        /// This build's values (no file gives Slot118's): by engine index, the main slot and its five mini-slots, the
        /// icon range each engine's initial fake reels draw from, as in Slot150, the copy of this machine. The main
        /// range holds the mini-slot icons 10-14 that Slot118MiniSlotsSwitcher grows the mini-slots from.
        /// </summary>
        public static readonly Tuple<int, int>[] InitialFakeReelIconIndexes = Slot150Constants.InitialFakeReelIconIndexes;
    }
}
