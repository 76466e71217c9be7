using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel
{
    /// <summary>
    /// The fake reels of slot 273: the icon every icon is first mapped to, then for each feature
    /// bet its gold icon mapping and the range fake icons are drawn from.
    /// </summary>
    public class Slot273FakeReelConfig
    {
        public IDictionary<int, int> DefaultIconsMapping { get; set; } = new Dictionary<int, int>();

        public IList<IconMapping> GoldIconsMapping { get; set; } = new List<IconMapping>();

        public IList<IconRandomRange> FakeIconRandomRanges { get; set; } = new List<IconRandomRange>();
    }
}
