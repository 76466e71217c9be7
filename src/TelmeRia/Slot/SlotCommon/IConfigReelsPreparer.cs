using Slots.Common.Machines;
using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon
{
   /// <summary>
   /// Converts config reels to lists for the given slot parameters.
   /// </summary>
   public interface IConfigReelsPreparer
   {
      /// <summary>
      /// Reverses reels is required
      /// Should work with backing reels as well
      /// </summary>
      List<List<int>> PrepareReels(int[][] reels, IGraphicsSlotParams slotParams);
   }
}
