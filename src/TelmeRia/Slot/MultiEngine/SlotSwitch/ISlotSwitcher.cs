/*
 * Switches the slot to an integer mode, directly or as a cancellable task, and exposes the current
 * mode.
 */
using System.Threading;
using System.Threading.Tasks;
// ReSharper disable InconsistentNaming

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   public interface ISlotSwitcher
   {
      int CurrentMode { get; }

      void Switch(int mode);

      Task SwitchAsync(int mode, CancellationToken token);
   }
}
