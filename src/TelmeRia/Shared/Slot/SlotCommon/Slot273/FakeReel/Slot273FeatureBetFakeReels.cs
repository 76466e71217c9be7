using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel
{
    /// <summary>
    /// The fake reels (a list of lines) that slot 273 spins with under a feature bet.
    /// </summary>
    public class Slot273FeatureBetFakeReels
    {
        public int FeatureBetId { get; set; }
        public List<List<int>> SpinedReels { get; set; } = new List<List<int>>();
    }
}
