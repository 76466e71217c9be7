/*
 * Before the base class stores the initial reels, every icon 2 or 14 in them is replaced with a
 * random icon from 6 to 12. The change is made in place, so the caller's lists are changed too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot109
{
    public class Slot109SymbolEnumerator : SymbolEnumerator
    {
        public Slot109SymbolEnumerator(int reelCount, int lineCount, List<Symbol> symbols, 
            Func<int, int> correctFunction, int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {}

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            RemoveZeusIcons(initialReels);
            base.SetInitialReels(initialReels);
        }

        private void RemoveZeusIcons(List<List<int>> initialReels)
        {
            // A new generator is created on each call.
            var random = new System.Random();
            const int destinationIcon1Id = 6;
            const int destinationIcon2Id = 13;
            var zeusIcons = new List<int>
            {
                2,
                14
            };

            for (var reelIndex = 0; reelIndex < initialReels.Count; reelIndex++)
            {
                for (var iconIndex = 0; iconIndex < initialReels[reelIndex].Count; iconIndex++)
                {
                    if (!zeusIcons.Contains(initialReels[reelIndex][iconIndex]))
                        continue;
                    // Next's upper bound is exclusive, so the result is 6 through 12, the same set
                    // as LowIcons.
                    initialReels[reelIndex][iconIndex] = random.Next(destinationIcon1Id, destinationIcon2Id);
                }
            }
        }
    }
}
