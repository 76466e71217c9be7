using System.Collections.Generic;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins
{
    /// <summary>
    /// The free spins of slot 273 (and of the games built on it): the engines of the free-spin
    /// sizes (5x3 to 5x6), their view sizes and the engine index of each active game zone, the landing icons, the
    /// fake reels of each feature bet, and the free-spin counter node with its texts and its
    /// state name format.
    /// </summary>
    public class Slot273FreeSpinsConfig
    {
        public int FreeSpins5x3Index { get; set; }
        public int FreeSpins5x4Index { get; set; }
        public int FreeSpins5x5Index { get; set; }
        public int FreeSpins5x6Index { get; set; }

        public SizeDto ViewReelsSize5x3 { get; set; } = new SizeDto { Width = 5, Height = 3 };
        public SizeDto ViewReelsSize5x4 { get; set; } = new SizeDto { Width = 5, Height = 4 };
        public SizeDto ViewReelsSize5x5 { get; set; } = new SizeDto { Width = 5, Height = 5 };
        public SizeDto ViewReelsSize5x6 { get; set; } = new SizeDto { Width = 5, Height = 6 };

        /// <summary>
        /// The free-spin engine index of each active game zone of the regular engine.
        /// </summary>
        public IDictionary<int, int> FreeSpinsIndexMapping { get; set; } = new Dictionary<int, int>();

        public IList<int> ReelEngineIndexes { get; set; } = new List<int>();
        public IList<int> LandingIcons { get; set; } = new List<int>();

        public IList<Slot273FeatureBetFakeReels> FakeReels { get; set; } = new List<Slot273FeatureBetFakeReels>();

        public string CounterComponentName { get; set; }
        public string CounterTextNodeCurrent { get; set; }
        public string CounterTextNodeTotal { get; set; }

        /// <summary>
        /// The counter's state event, formatted with the state id (e.g. "state_{0}").
        /// </summary>
        public string CounterStateFormat { get; set; }
    }
}
