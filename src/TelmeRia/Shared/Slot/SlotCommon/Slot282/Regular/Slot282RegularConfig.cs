using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot282.Regular
{
    /// <summary>
    /// The regular game of slot 282: its size, the stacked icons and the smallest stack that
    /// counts, the wild icons, and the engines and icons of the landing animations.
    /// </summary>
    public class Slot282RegularConfig : ILandingIconsConfig
    {
        public SizeDto SlotSize { get; set; } = new SizeDto { Width = 5, Height = 3 };

        public SizeDto MinimumStackSize { get; set; } = new SizeDto { Width = 1, Height = 3 };

        public IList<int> StackedIcons { get; set; } = new List<int>();

        public IList<int> WildIcons { get; set; } = new List<int>();

        public IList<int> LandingEngineIndexes { get; set; } = new List<int>();

        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; set; } = new Dictionary<LandingIconType, IList<int>>();
    }
}
