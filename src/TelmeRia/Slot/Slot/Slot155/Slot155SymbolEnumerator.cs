/*
 * Symbol enumeration that can stop feeding symbols to a reel while nudging is active on it.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot124;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot155
{
   internal class Slot155SymbolEnumerator: SymbolEnumerator, IIconMovingEnumerator
   {
      private readonly IList<bool> _nudgings;

      public Slot155SymbolEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> correctFunction):
         base(reelCount, lineCount, symbols, correctFunction)
      {
         // One flag per reel, all false at start, so nudging is off until SetNudgingActive turns
         // it on.
         _nudgings = new bool[reelCount];
      }

      public override int GetNext(int reelIndex, uint enumerationIndex)
      {
         // When nudging is active and the enumeration index is not one of this reel's mapped win
         // indices, -1 is returned instead of a symbol.
         var idx = Array.FindIndex(MappedWinIndex[reelIndex], x => x == enumerationIndex);
         if (_nudgings[reelIndex] && idx == -1)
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
