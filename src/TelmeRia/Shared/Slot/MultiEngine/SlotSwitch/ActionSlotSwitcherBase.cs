using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Shared.Slot.MultiEngine.SlotSwitch
{
    /// <summary>
    /// Slot switcher whose switch can also be played as an action: the controllers of the mode are
    /// activated and every other one deactivated by their own actions, side by side.
    /// </summary>
    public abstract class ActionSlotSwitcherBase<TActivationController> : SlotSwitcherBase<TActivationController>, IActionSlotSwitcher
        where TActivationController : IActionSlotActivationController
    {
        /// <summary>
        /// As Switch, CurrentMode becomes the new mode once every controller has switched.
        /// </summary>
        public virtual AbstractIntervalAction GetSwitchAction(int mode)
        {
            var switchActions = ActivationControllers
                .Select(controller => controller.Mode == mode ? controller.GetActivateAction() : controller.GetDeactivateAction())
                .ToList();
            return new SequenceInterval(new ParallelInterval(switchActions), new FuncIntervalAction(() => CurrentMode = mode));
        }
    }
}
