/*
 * Supplies the list of bonus icon ids; declared without an access modifier, so it is internal to
 * its assembly.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon
{
   interface ICustomBonusGraphicsSlotParams
   {
      List<int> BonusIconsList { get; }
   }
}
