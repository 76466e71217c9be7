/*
 * Flattens icon id groups from the slot config into lists that other code reads: all giant icons,
 * jackpot progressive ids, and the ids treated as landed, split into all, small and giant sets.
 * Each list is built once in the constructor by concatenating config lists in order. Concat keeps
 * repeats and ToList materializes the result, except for JackpotProgressiveIds.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon.Slot252;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.Icons
{
    internal class Slot252IconsDataProvider : ISlot252IconsDataProvider
    {
        public IReadOnlyList<int> GiantIconsIds { get; }
        public IList<int> JackpotProgressiveIds { get; }
        public IList<int> AllLandedIconsIds { get; }
        public IList<int> SmallLandedIconsIds { get; }
        public IList<int> GiantLandedIconsIds { get; }

        public Slot252IconsDataProvider(Slot252Config slotConfig)
        {
            // The giant ids are the giant free spin icons, then the giant respin pearl and jackpot
            // ids, then the giant empty id, in that order.
            GiantIconsIds = slotConfig.Regular.GiantFreeSpinsIconIds.ToList()
                .Concat(slotConfig.Respins.GiantWhitePearlIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMiniJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMinorJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMajorJackpotIconIds.Item1.ToList())
                .Concat(new List<int> {slotConfig.Respins.GiantEmptyIconId}).ToList();

            // This assigns the config's own list rather than a copy, so the Add below also changes
            // the list seen through slotConfig.Regular, and each construction appends again.
            JackpotProgressiveIds = slotConfig.Regular.JackpotProgressiveIds;
            // Only the first mega jackpot id is added; an empty list makes First throw.
            JackpotProgressiveIds.Add(slotConfig.Respins.MegaJackpotProgressiveIds.First());

            // The list starts with the regular and giant scatter ids, then the small respin ids,
            // then the giant respin ids.
            AllLandedIconsIds = new List<int> {slotConfig.Regular.ScatterIconId, slotConfig.Regular.GiantScatterIconId}
                .Concat(slotConfig.Respins.WhitePearlIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.MiniJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.MinorJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.MajorJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.MajorJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantWhitePearlIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMiniJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMinorJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMajorJackpotIconIds.Item1.ToList()).ToList();

            // Small ids are the non-giant respin pearl and jackpot ids, without scatters.
            SmallLandedIconsIds = slotConfig.Respins.WhitePearlIconIds.Item1.ToList()
                .Concat(slotConfig.Respins.MiniJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.MinorJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.MajorJackpotIconIds.Item1.ToList()).ToList();

            // Giant landed ids are the giant scatter plus the giant respin pearl and jackpot ids.
            // Unlike GiantIconsIds, they leave out the giant free spin icons and the giant empty
            // id.
            GiantLandedIconsIds = new List<int> {slotConfig.Regular.GiantScatterIconId}
                .Concat(slotConfig.Respins.GiantWhitePearlIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMiniJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMinorJackpotIconIds.Item1.ToList())
                .Concat(slotConfig.Respins.GiantMajorJackpotIconIds.Item1.ToList()).ToList();
        }
    }
}
