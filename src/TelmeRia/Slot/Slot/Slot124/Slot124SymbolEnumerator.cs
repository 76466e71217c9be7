using System;
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// Super-symbol enumerator whose per-reel nudging flag limits a reel to its mapped win
    /// positions while it nudges.
    /// </summary>
    public class Slot124SymbolEnumerator : SymbolEnumerator, IIconMovingEnumerator
    {
        private readonly bool[] _nudgings;

        public Slot124SymbolEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> correctFunction)
            : base(reelCount, lineCount, symbols, correctFunction)
        {
            _nudgings = new bool[reelCount];
        }

        /// <summary>
        /// While a reel nudges, an enumeration id that is not one of its mapped win ids gives -1
        /// (no symbol).
        /// </summary>
        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            if (_nudgings[reelIndex] && Array.IndexOf(MappedWinIndex[reelIndex], enumerationIndex) == -1)
            {
                return -1;
            }

            return base.GetNext(reelIndex, enumerationIndex);
        }

        public void SetNudgingActive(int reelIndex, bool isActive)
        {
            _nudgings[reelIndex] = isActive;
        }
    }
}
