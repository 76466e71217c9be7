using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.Regular
{
    /// <summary>
    /// The regular game of slot 277: its engine and view size, the range of icons its reels are
    /// drawn from, the icons that play a landing animation, its fake reels (reel by reel after
    /// transposing) and the good fortune chance.
    /// </summary>
    public class Slot277RegularConfig
    {
        public int EngineIndex { get; set; }

        public SizeDto ViewReelsSize { get; set; } = new SizeDto { Width = 5, Height = 3 };

        public int StartRangeIcon { get; set; }

        public int EndRangeIcon { get; set; }

        public IList<int> LandedIcons { get; set; } = new List<int>();

        public List<List<int>> FakeReels { get; set; } = new List<List<int>>();

        public int GoodFortuneProbability { get; set; }

        public int GoodFortuneMinimalWinMultiplier { get; set; }
    }
}
