using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   /// <summary>
   /// Switches slot between one or several modes.
   /// </summary>
   public interface IMultiModeSlotSwitcher : ISlotSwitcher
   {
      /// <summary>
      /// Modes that are currently active, since several can be active at once.
      /// </summary>
      IReadOnlyList<int> CurrentModes { get; }

      void Switch(IReadOnlyList<int> modes);

      Task SwitchAsync(IReadOnlyList<int> modes);
   }
}
