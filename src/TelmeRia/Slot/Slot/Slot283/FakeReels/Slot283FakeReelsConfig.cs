using System.Collections.Generic;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot283.FakeReels
{
	/// <summary>
	/// Holds the decoy reel settings; any value left out of the JSON keeps the default set here.
	/// </summary>
	public class Slot283FakeReelsConfig
	{
        // list for replace emptyDiamond in the spined reels, don't contain jack pot diamonds
        public List<List<int>> SpinedReels { get; set; }

        // key - index slot reel, value - reel type diamond
        public IDictionary<int, int> DiamondsByReels { get; set; } = new Dictionary<int, int>
        { 
            [0] = 18,
            [1] = 17,
            [2] = 16,
            [3] = 15,
            [4] = 14
        };

        // empty diamond, it hides a random diamond
        public int EmptyDiamond { get; set; } = 19;
    }
}
