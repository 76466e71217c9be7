/*
 * Supplies the symbol for each reel position while the reels spin. Positions mapped to the winning
 * stop come from the win tapes. When `MysterySymbol` is set, other positions are sometimes
 * replaced with it. The rest cycle through the rows of the spun reels.
 */
using System;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot111
{
    public class Slot111IconEnumerator : DefaultIconEnumerator
    {
        public int MysterySymbol { get; set; }

        private readonly Random _random = new Random();

        public Slot111IconEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount)
        {
            // -1 means no mystery symbol, which turns the substitution off.
            MysterySymbol = -1;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            if (spinedReels.Count == 0)
                return 0;

            // Positions mapped to the result always take the win tape's symbol, before any mystery
            // substitution.
            var spinPositionIndex = -1;
            if (mappedWinIndex[reelIndex] != null)
                spinPositionIndex = Array.FindIndex(mappedWinIndex[reelIndex], arg => arg == enumerationIndex);

            if (spinPositionIndex != -1)
                return winTapes[reelIndex][spinPositionIndex];

            // get mystery symbol for visual effect
            if (MysterySymbol != -1)
            {
                // One roll from 0 to 99 serves both checks. A roll below 50 shows the mystery
                // symbol unless it is the expanded wild; a roll below 10 shows it on any reel but
                // the first. So an expanded-wild mystery appears about 10% of the time and never
                // on reel 0.
                var chance = _random.Next(0, 100);
                var regularSymbols = chance < Slot111Helper.SmartFakeReelsAllIconsProbability &&
                                     (MysterySymbol != Slot111Helper.ExpandedWildIconId);

                var wildsSymbols = chance < Slot111Helper.SmartFakeReelsWildIconProbability && (reelIndex > 0);

                if (regularSymbols || wildsSymbols)
                {
                    return MysterySymbol;
                }
            }

            // Rows repeat by enumeration index; with 3 rows, index 7 uses row 1. A reel past that
            // row's length yields 0.
            var reelLine = (int)(enumerationIndex % (uint)spinedReels.Count);
            if (reelIndex < spinedReels[reelLine].Count)
                return spinedReels[reelLine][reelIndex];
            return 0;
        }
    }
}
