using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
    /// <summary>
    /// For an engine with icons of its own: it takes part in a spin when its part of the view
    /// reels shows any of them (Slot150's engines each own a separate icon range).
    /// </summary>
    public class IconsRangeEngineDetector : IActivityEngineDetector
    {
        private readonly HashSet<int> _icons;

        public IconsRangeEngineDetector(int[] icons)
        {
            _icons = new HashSet<int>(icons);
        }

        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous = null)
        {
            return viewReels != null && viewReels.Any(reel => reel.Any(_icons.Contains));
        }
    }
}
