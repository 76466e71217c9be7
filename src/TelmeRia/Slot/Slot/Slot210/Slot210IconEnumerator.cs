/*
 * Symbol enumerator that cleans the initial reels before the base class receives them. Each id
 * below the wild id and each tall icon id is swapped, in place in the passed lists, for an icon
 * picked at random from LowIconIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210IconEnumerator : SymbolEnumerator
    {
        private readonly Random _random;

        public Slot210IconEnumerator(int reelCount,
            int lineCount,
            List<Symbol> symbols,
            Func<int, int> correctFunction,
            int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {
            _random = new Random();
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            for (var i = 0; i < initialReels.Count; i++)
            {
                for (var j = 0; j < initialReels[i].Count; j++)
                {
                    var iconId = initialReels[i][j];
                    // Example: ids 0, 1, 3, 4, 5 and 6 are replaced, while the wild 2 and ids from
                    // 7 upward stay.
                    if (iconId < Slot210Constants.WildIconId || Slot210Constants.TallIconsIds.Contains(iconId))
                    {
                        initialReels[i][j] = GenLowIcon();
                    }
                }
            }
            base.SetInitialReels(initialReels);
        }
        
        private int GenLowIcon()
        {
            var index = _random.Next(Slot210Constants.LowIconIds.Length);
            return Slot210Constants.LowIconIds[index];
        }
    }
}
