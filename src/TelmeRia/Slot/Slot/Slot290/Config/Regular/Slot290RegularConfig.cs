using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot288.Config.Reel;

namespace TelmeRia.Slot.Slot.Slot290.Config.Regular
{
    /// <summary>
    /// The regular game of slot 290: the icons its reels are drawn from, the engine of its reels,
    /// the delay between reel stops and the icons of each landing group.
    /// </summary>
    public class Slot290RegularConfig : ILandingIconsConfig, ISlot288ReelConfig
    {
        public IList<int> RegularIconIds { get; set; } = new List<int>();

        public int DefaultReelEngine { get; set; }

        public int ReelStopDelay { get; set; } = 300;

        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; set; } = new Dictionary<LandingIconType, IList<int>>();
    }
}
