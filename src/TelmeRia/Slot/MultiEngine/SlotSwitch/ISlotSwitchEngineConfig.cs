using System.Collections.Generic;

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   public interface ISlotSwitchEngineConfig : ISlotSwitcherConfig
   {
      /// <summary>
      /// Key - slot mode, Value - list of engine indexes that should be activated for this mode
      /// </summary>
      IDictionary<int, IList<int>> SlotModeEngineIndexes { get; }

      /// <summary>
      /// Engine indexes for one mode, taken from SlotModeEngineIndexes.
      /// </summary>
      IList<int> GetModeEngineIndexes(int mode);
   }
}
