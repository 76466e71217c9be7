/*
 * Arrays of view reels, win lines and active flags, one entry per engine, with a Clear.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine
{
   public interface IMultiEngineResponseHolder
   {
      List<List<int>>[] SubViewReels { get; }

      List<Line>[] SubWinLines { get; }

      bool[] IsActiveEngines { get; }

      void Clear();
   }
}
