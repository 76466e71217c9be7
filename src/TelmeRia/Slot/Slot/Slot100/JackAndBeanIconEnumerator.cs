/*
 * Reel symbol enumerator that keeps the respin wild id out of the reels, both for symbols it
 * generates and for initial reels passed in.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot100
{
    internal class JackAndBeanIconEnumerator : SymbolEnumerator
    {
        private readonly JackAndBeanSlotParams _parameters;

        public JackAndBeanIconEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> correctFunction, JackAndBeanSlotParams parameters, int[][] symbolReels = null)
            : base(reelCount, lineCount, symbols, correctFunction, symbolReels)
            => _parameters = parameters;

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            var index = base.GetNext(reelIndex, enumerationIndex);
            // -1 stands in for the respin wild id.
            return index != _parameters.RespinWildId ? index : -1;
        }

        public override void SetInitialReels(List<List<int>> initialReels)
        {
            for (var i = 0; i < initialReels.Count; i++)
                for (var j = 0; j < initialReels[i].Count; j++)
                    if (initialReels[i][j] >= _parameters.RespinWildId)
                        initialReels[i][j] = _correctFunction.Invoke(j);
            
            base.SetInitialReels(initialReels);
        }
    }
}
