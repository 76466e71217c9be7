/*
 * Returns a list of minigame data of type TData.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Components.LockItLink
{
   public interface IMinigameDataProvider<TData>
   {
      IList<TData> GetData();
   }
}
