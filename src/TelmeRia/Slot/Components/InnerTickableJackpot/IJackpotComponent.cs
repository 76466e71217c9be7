/*
 * Jackpot slot component: reads or manually resets a jackpot by index, toggles activity, and moves
 * jackpots to their maximum.
 */
using Monosyne.Components;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.InnerTickableJackpot
{
   public interface IJackpotComponent : ISlotComponent
   {
      void UpdateJackpotToMax();

      long GetJackpotValue(int index);

      void SetActive(bool isActive);

      void ResetJackpotManually(int index);

   }
}
