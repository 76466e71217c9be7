using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel
{
    /// <summary>
    /// For one feature bet, the icon each icon is turned into.
    /// </summary>
    public class IconMapping
    {
        public int FeatureBetId { get; set; }

        public IDictionary<int, int> Mappings { get; set; }
    }
}
