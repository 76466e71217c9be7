/*
 * Rewrites icon indices before the base symbol enumerator receives them. Every index above
 * MAX_ORIGINAL_ICON_INDEX is shifted down by ICON_OFFSET in place, both for win tapes and for
 * initial reels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot105
{
    class TexasOilIconEnumerator : SymbolEnumerator
    {
        public TexasOilIconEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // Copied into a list so ChangeIcons can edit it. The base then receives the edited
            // copy, not the original sequence.
            var _tapes = tapes.ToList();
            ChangeIcons(_tapes);
            base.SetWinTapes(reel, _tapes);
        }

        public override void SetInitialReels(System.Collections.Generic.List<System.Collections.Generic.List<int>> initialReels)
        {
            // Each inner list is edited in place, so the caller's initialReels changes as well.
            foreach (var reelViewIndices in initialReels)
            {
                ChangeIcons(reelViewIndices);
            }
            base.SetInitialReels(initialReels);
        }

        private void ChangeIcons(List<int> icons)
        {
            for (int i = 0; i < icons.Count; i++)
            {
                // Example: 12 becomes 4 and 10 stays 10. The shift is applied once, so 19 becomes
                // 11.
                if (icons[i] > TexasOilConstants.MAX_ORIGINAL_ICON_INDEX)
                {
                    icons[i] -= TexasOilConstants.ICON_OFFSET;
                }
            }
        }
    }
}
