/*
 * Supplies reel symbols for this slot on top of the base symbol enumerator, rewriting some ids as
 * they are drawn. With two-wild mode on, the last reels yield only wilds, and placeholder ids are
 * swapped for the current character or a corrected value. Initial reels are turned into per-reel
 * lists and reversed before storage. On the respinned reels, a single win marker is widened by one
 * position in one case.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot106
{
    internal class Slot106IconEnumerator : SymbolEnumerator
    {
        private const int WinType = 1;

        private readonly int _lineCount;
        private readonly Slot106ReelParams _parameters;
        private readonly int[] _firstLineOffset;

        public Slot106IconEnumerator(int reelCount, int lineCount, List<Symbol> symbols, System.Func<int, int> correctFunction, Slot106ReelParams parameters, int[][] symbolReels = null) : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
        {
            _lineCount = lineCount;
            _parameters = parameters;
            // For each respinned reel, the index where its first marked position is expected: line
            // count minus the RespinnedReels value, so 6 lines give 3, 2 and 1.
            _firstLineOffset = new int[_parameters.RespinnedReels.Count];
            for (int i = 0; i < _firstLineOffset.Length; ++i)
            {
                _firstLineOffset[i] = lineCount - _parameters.RespinnedReels[i];
            }
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            initialReels = ToReelLine(initialReels);
            foreach (var reel in initialReels)
            {
                reel.Reverse();
            }

            base.SetInitialReels(initialReels);
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            // With six reels, indexes 4 and 5 are the two forced wild reels.
            if (_parameters.With2WildReels && reelIndex > 3)
            {
                return Slot106ReelParams.WildId;
            }

            var temp = base.GetNext(reelIndex, enumerationIndex);

            // This placeholder id is replaced by the correction function's value for that reel.
            if (temp == Slot106ReelParams.RhombusEmptyIcons)
            {
                return _correctFunction(reelIndex);
            }
            if (temp == Slot106ReelParams.CharacterOnReels)
            {
                return _parameters.Character;
            }

            return temp;
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            base.SetWinTapes(reel, CorrectWinTypes(reel, tapes.ToList()));
        }

        private IEnumerable<int> CorrectWinTypes(int reel, List<int> tapes)
        {
            if (reel < _firstLineOffset.Length)
            {
                var index = tapes.IndexOf(WinType);

                // When the first marker sits exactly at the reel's offset, is at neither end and
                // stands alone, the position before it is marked too. For example, on reel 0 with
                // offset 3, tapes 0,0,0,1,0,0 become 0,0,1,1,0,0.
                if (index == _firstLineOffset[reel] && index > 0 && index < _lineCount - 1 && tapes[index + 1] != WinType)
                {
                    tapes[index - 1] = WinType;
                }
            }

            return tapes;
        }
    }
}
