/*
 * Holds replacement rules for fake reel icons: each key is an icon id from the respin config,
 * mapped to a list of icon ids taken from that config's first tuple items.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.SlotCommon.Slot252;


namespace TelmeRia.Slot.Slot.Slot252.DataProviders.FakeReels
{
    internal class Slot252FakeReelsDataProvider : ISlot252FakeReelsDataProvider
    {
        public IReadOnlyDictionary<int, IList<int>> FakeReelsWhitePearlReplaceRules { get; }
        public IReadOnlyDictionary<int, IList<int>> FakeReelsBlackPearlReplaceRules { get; }

        public Slot252FakeReelsDataProvider(Slot252Config slotConfig)
        {
            // If the white pearl and giant white pearl fake ids are equal, the initializer throws
            // on the duplicate key.
            FakeReelsWhitePearlReplaceRules = new Dictionary<int, IList<int>>
            {
                {slotConfig.Respins.WhitePearlFakeIconId, slotConfig.Respins.WhitePearlIconIds.Item1.ToList()},
                {slotConfig.Respins.GiantWhitePearlFakeIconId, slotConfig.Respins.GiantWhitePearlIconIds.Item1.ToList()}
            };

            FakeReelsBlackPearlReplaceRules = new Dictionary<int, IList<int>>
            {
                {slotConfig.Respins.BlackPearlIconIds.Item1.ToList().First(), slotConfig.Respins.WhitePearlIconIds.Item1.ToList()},
            };
        }
    }
}
