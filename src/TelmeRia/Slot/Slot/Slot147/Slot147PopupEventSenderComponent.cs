/*
 * Counts the free spins awarded by the current response, adding one when its total is still above
 * the free spins it lists.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot147 {
  internal class Slot147PopupEventSenderComponent : PopupEventSenderComponent {
    protected override int CalculateFreeSpinsQuantity(SpinResponse current, SpinResponse previous) {
      // With no previous response, every free spin in the current one counts as new.
      var totalFreeSpins = previous?.FreeSpins.Count ?? 0;
      var freeSpinsQuantity = current.FreeSpins.Count - totalFreeSpins;
      // Example: previous lists 3, current lists 5 and the total is 8. The result is 5 - 3 + 1 =
      // 3. With a total of 5, it would be 2.
      if(current.TotalFreeSpins <= current.FreeSpins.Count)
        return freeSpinsQuantity;
      return freeSpinsQuantity + 1;
    }
  }
}
