/*
 * Holds the default settings for the mega symbol feature: its game stage, an icon range, three
 * timing ranges, a preload count, a delay, a time-scale value, weighted sizes and the names of
 * four display objects, each replaceable through its public setter.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol
{
    public class Slot272MegaSymbolConfig : ISlot272MegaSymbolConfig
    {
        public int MegaSymbolGameStage { get; set; } = 1;
        public Range MegaSymbolIconRange { get; set; } = new Range(2, 7);
        /// <summary>
        /// Each of the three timing settings holds a pair of bounds rather than a single value, for
        /// example 3,000 and 5,000 for the spin duration.
        /// </summary>
        public Range RandomMegaSymbolSpinDuration { get; set; } = new Range(3_000, 5_000);
        public Range RandomMegaSymbolSpinDelay { get; set; } = new Range(300, 350);
        public Range RandomMegaSymbolStopDelay { get; set; } = new Range(1_000, 1500);
        public int MegaSymbolPreloadedCount { get; set; } = 3;
        public int DelayAfterMultiplierShow { get; set; } = 1_500;
        public float TimeScaleDepth { get; set; } = 0.3f;

        /// <summary>
        /// The weights sum to 82, not 100. Size 3, for example, has weight 40 out of 82.
        /// </summary>
        public IReadOnlyDictionary<int, int> MegaSymbolSizeAndProbability { get; set; } = new Dictionary<int, int>
        {
            [2] = 15,
            [3] = 40,
            [4] = 20,
            [5] = 7,
        };

        /// <summary>
        /// The spin, stop and win holders each have their own name.
        /// </summary>
        public string MegaSymbolSpinHolderName { get; set; } = "holderMegaSymbolStatic";
        public string MegaSymbolStopHolderName { get; set; } = "holderMegaSymbolAnim";
        public string MegaSymbolWinHolderName { get; set; } = "holderMegaSymbolWin";
        public string MegaSymbolBgName { get; set; } = "bg";
    }
}
