/*
 * Activation controller that also returns activation and deactivation as interval actions.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
   public interface IActionSlotActivationController : ISlotActivationController
   {
      AbstractIntervalAction GetActivateAction();

      AbstractIntervalAction GetDeactivateAction();

   }
}
