/*
 * Read-only lookups from feature names to ids, and from ids to card names.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot199
{
    public interface IMarketFeaturesConfig
    {
        IReadOnlyDictionary<string, int> FeaturesMapping { get; }
        IReadOnlyDictionary<int, string> FeaturesCardMapping { get; }
    }
}
