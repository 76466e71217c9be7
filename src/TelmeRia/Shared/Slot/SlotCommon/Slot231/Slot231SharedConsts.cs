using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot231
{
    /// <summary>
    /// Values the slot and its wheel mini game share. FreeSpinsFreatures gives the features of each
    /// free spin mode: modes 1-3 hold one feature each (fs_multi, fs_tall, fs_random, as
    /// Slot231Constants.FreeSpinModeToId names them); the wheel's modes 4-7 combine them, 7 being the
    /// super free spins with all three, and the tall-wild modes (Slot231Constants.TallWildsFreeSpinIds:
    /// 2, 4, 6, 7) are the ones holding WildReel.
    /// </summary>
    public static class Slot231SharedConsts
    {
        public static readonly IReadOnlyDictionary<int, IReadOnlyList<FreeSpinsFeature>> FreeSpinsFreatures =
            new Dictionary<int, IReadOnlyList<FreeSpinsFeature>>
            {
                { 1, new List<FreeSpinsFeature> { FreeSpinsFeature.Multiplier } },
                { 2, new List<FreeSpinsFeature> { FreeSpinsFeature.WildReel } },
                { 3, new List<FreeSpinsFeature> { FreeSpinsFeature.Wilds } },
                { 4, new List<FreeSpinsFeature> { FreeSpinsFeature.Multiplier, FreeSpinsFeature.WildReel } },
                { 5, new List<FreeSpinsFeature> { FreeSpinsFeature.Multiplier, FreeSpinsFeature.Wilds } },
                { 6, new List<FreeSpinsFeature> { FreeSpinsFeature.WildReel, FreeSpinsFeature.Wilds } },
                { 7, new List<FreeSpinsFeature> { FreeSpinsFeature.Multiplier, FreeSpinsFeature.WildReel, FreeSpinsFeature.Wilds } },
            };
    }
}
