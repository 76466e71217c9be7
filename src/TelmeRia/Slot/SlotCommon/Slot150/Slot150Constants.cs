using System;

namespace TelmeRia.Slot.SlotCommon.Slot150
{
    /// <summary>
    /// Slot150's fixed data: the icon range each engine's initial fake reels draw from.
    /// </summary>
    internal static class Slot150Constants
    {
        /// <summary>
        /// By engine index, the first icon and the one past the last of the engine's own icons, the
        /// sets Slot150SlotParams' IconsRangeEngineDetectors give: the main engine 0 to 16, then the
        /// five mini-slots 26-31, 18-23, 54-60, 44-50 and 34-40.
        /// </summary>
        public static readonly Tuple<int, int>[] InitialFakeReelIconIndexes =
        {
            Tuple.Create(0, 17),
            Tuple.Create(26, 32),
            Tuple.Create(18, 24),
            Tuple.Create(54, 61),
            Tuple.Create(44, 51),
            Tuple.Create(34, 41),
        };
    }
}
