using System.Collections.Generic;
using Monosyne.Components;

namespace TelmeRia.Slot.ReferenceAnticipators
{
   /// <summary>
   /// Optimizes anticipator objects to avoid bugs that occured because of objects parenting.
   /// </summary>
   public interface IAnticipatorOptimizer
   {
      void OptimizeAnticipatorBackgrounds(IEnumerable<GameComponent> objects);

      void OptimizeAnticipatorBorders(IEnumerable<GameComponent> objects);
   }
}
