using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot94
{
    /// <summary>
    /// CabaretRouge game symbol enumerator with special logic.
    /// </summary>
    internal class CabaretRougeEnumerator : SymbolEnumerator
    {
        public CabaretRougeEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels = null) 
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {
        }

        /// <inheritdoc />
        /// <summary>
        /// An override for getting tape positions of winning and transition symbols instead of special ones also.
        /// </summary>
        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            var icons = tapes.ToList();

            // Every reel but the last swaps dancer icons for ordinary ones before wins are marked;
            // the last reel keeps them.
            if (ReelCount != reel + 1)
            {
                ChangeIcons(reel, icons);
            }
            base.SetWinTapes(reel, icons);
        }
        private void ChangeIcons(int reel, List<int> icons)
        {
            for (int i = 0; i < icons.Count; i++)
            {
                // 12 and 13 match OrdinaryDancerIndex and FreeSpinsDancerIndex.
                if (icons[i] == 13 || icons[i] == 12)
                {
                    // The replacement comes from the correct function for this reel, so each reel
                    // gets its own substitute icon.
                    icons[i] = _correctFunction(reel);
                }
            }
        }
    }
}
