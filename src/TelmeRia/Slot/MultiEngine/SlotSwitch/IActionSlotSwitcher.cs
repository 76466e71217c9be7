/*
 * Slot switcher that also returns the switch to a mode as an interval action.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   public interface IActionSlotSwitcher : ISlotSwitcher
   {
      AbstractIntervalAction GetSwitchAction(int mode);
   }
}
