/*
 * Switches the slot to regular, free spin or respin mode without taking a mode number.
 */
namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   public interface ISlotSwitcherController
   {
      void SwitchToRegular();

      void SwitchToFreeSpins();

      void SwitchToReSpins();
   }
}
