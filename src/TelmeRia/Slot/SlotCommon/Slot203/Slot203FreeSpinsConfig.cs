/*
 * Free-spins settings built around three gifts. It holds jackpot and gift progressive ids, reel
 * ids, per-gift icon and wild icon tables, replacement ids, delays, a flight speed multiplier and
 * two text templates. Every default gift array holds three entries or rows.
 */
namespace TelmeRia.Slot.SlotCommon.Slot203
{
    public class Slot203FreeSpinsConfig
    {
        public int[] JackpotProgressiveId { get; set; } = new int[1];
        
        public int[] GiftsProgressiveIds { get; set; } = { 1,2,3 };

        public int[] GiftsProgressiveReelsIds { get; set; } = { 1, 2, 3 };
        
        /// <summary>
        /// Three rows of three consecutive ids, one row per gift; row two is 16, 17, 18. The wild
        /// table below uses the same 3x3 layout starting at 22.
        /// </summary>
        public int[][] GiftsProgressiveIconsIds { get; set; } = 
        {
            new[]{13, 14, 15}, 
            new[]{16, 17, 18}, 
            new[]{19, 20, 21}
        };

        public int[][] GiftsProgressiveWildIconsIds { get; set; } =
        {
            new[] { 22, 23, 24 },
            new[] { 25, 26, 27 },
            new[] { 28, 29, 30 }
        };

        public int[] GiftsProgressiveWildIconsReplaceIds { get; set; } =
        {
            33, 34, 35
        };
        
        public int SubstituteRemoveDelay { get; set; } = 100;
        
        public int DelayBeforeReplaceIcons { get; set; } = 100;
        
        public int DelayAfterSelectionInScatterGame { get; set; } = 300;
        
        /// <summary>
        /// A double, so fractional speed multipliers can be set; the default is 3.
        /// </summary>
        public double GiftFlyingSpeedMultiplier { get; set; } = 3;

        public string CollectTemplate { get; set; } = "COLLECT {0} GIFTS TO WIN THE JACKPOT";
        /// <summary>
        /// Composite format string: formatting it with 2 and 3 gives "2 of 3". CollectTemplate
        /// above takes only {0}.
        /// </summary>
        public string CollectCompletedTemplate { get; set; } = "{0} of {1}";
    }
}
