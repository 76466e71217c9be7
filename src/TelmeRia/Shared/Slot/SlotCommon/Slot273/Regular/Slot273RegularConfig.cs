using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular
{
    /// <summary>
    /// The regular game of slot 273 (and of the games built on it): its engine, its win lines (the
    /// first index and how many), its view size, the fake reels of each feature bet, and the chance and least win
    /// multiplier of the good fortune feature.
    /// </summary>
    public class Slot273RegularConfig
    {
        public int RegularEngineIndex { get; set; }

        public SizeDto ViewReelsSize { get; set; } = new SizeDto { Width = 5, Height = 3 };

        public int SequentialStartingIndex { get; set; }
        public int MaxWinLinesCount { get; set; }

        public IList<Slot273FeatureBetFakeReels> FakeReels { get; set; } = new List<Slot273FeatureBetFakeReels>();

        public int GoodFortuneProbability { get; set; }
        public int GoodFortuneMinimalWinMultiplier { get; set; }
    }
}
