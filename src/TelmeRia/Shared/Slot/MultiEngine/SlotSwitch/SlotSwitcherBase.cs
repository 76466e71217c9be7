/*
 * Base for switching between slot modes. A subclass fills ActivationControllers in Initialize, and
 * Switch activates every controller whose Mode matches and deactivates all the rest. The
 * non-generic class fixes the controller type to ISlotActivationController.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.MultiEngine.SlotSwitch
{
    public abstract class SlotSwitcherBase : SlotSwitcherBase<ISlotActivationController>
    {
        
    }

    public abstract class SlotSwitcherBase<TActivationController> : ISlotSwitcher where TActivationController : ISlotActivationController
    {
        public int CurrentMode { get; protected set; }
        protected readonly IList<TActivationController> ActivationControllers = new List<TActivationController>();

        public abstract void Initialize();

        public virtual void Switch(int mode)
        {
            foreach (var controller in ActivationControllers)
            {
                if (controller.Mode == mode)
                    controller.Activate();
                else
                    controller.Deactivate();
            }
            // CurrentMode is recorded even when no controller has the requested mode; in that case
            // all controllers were deactivated.
            CurrentMode = mode;
        }

        public virtual Task SwitchAsync(int mode, CancellationToken token)
        {
            Switch(mode);
            return Task.CompletedTask;
        }
    }
}
