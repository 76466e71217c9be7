/*
 * Slot defaults: a 3-line, 5-reel layout, scatter ids as a one-entry list, fake wild 2,
 * good-fortune values 50 and 8, and jackpot progressive ids 8 to 12.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot237
{
    public class Slot237SlotConfig
    {
        public int LineCount { get; set; } = 3;

        public int ReelCount { get; set; } = 5;

        public List<int> ScatterIconId { get; set; } = new List<int> {1};

        public int FakeWildId { get; set; } = 2;

        public int GoodFortuneProbability { get; set; } = 50;

        public int GoodFortuneMinimalWinMultiplier { get; set; } = 8;

        public int[] JackpotProgressiveIds { get; set; } = {8, 9, 10, 11, 12};
    }
}
