/*
 * Two read-only tables mapping an int key to an int list, holding replacement rules for white and
 * black pearl fake reels.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.FakeReels
{
    internal interface ISlot252FakeReelsDataProvider
    {
        IReadOnlyDictionary<int, IList<int>> FakeReelsWhitePearlReplaceRules { get; }
        IReadOnlyDictionary<int, IList<int>> FakeReelsBlackPearlReplaceRules { get; }
    }
}
