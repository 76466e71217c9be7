using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Shared.Slot.Config.NRE
{
    /// <summary>
    /// The reels' strips and heights, indexed by reel, as set in the "staticConfig" section.
    /// </summary>
    public class ReelsStaticConfig : IStaticConfig
    {
        public int[][] SpinedReels { get; set; }

        public int[] ReelsHeight { get; set; }
    }
}
