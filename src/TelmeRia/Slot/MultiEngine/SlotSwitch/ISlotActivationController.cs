/*
 * Activates or deactivates the slot for its mode, directly or as cancellable tasks, and reports
 * the mode and whether it is active.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   public interface ISlotActivationController
   {
      int Mode { get; }

      bool IsActive { get; }

      void Activate();

      void Deactivate();

      Task ActivateAsync(CancellationToken token);

      Task DeactivateAsync(CancellationToken token);
   }
}
