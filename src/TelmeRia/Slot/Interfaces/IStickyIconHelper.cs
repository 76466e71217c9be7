/*
 * Collection of sticky icon indices, set one at a time and reset together.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Interfaces
{
   internal interface IStickyIconHelper 
   {
      ICollection<int> GetStickedIcons();

      void SetStickyIcon(int index);

      void ResetStickedIcons();
   }
}
