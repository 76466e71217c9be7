using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;

namespace TelmeRia.Slot.MultiEngine.SlotSwitch
{
    /// <summary>
    /// Slot switcher that can also keep several modes active at once: the controllers of the given modes are
    /// activated and every other one is deactivated.
    /// </summary>
    public abstract class MultiModeSlotSwitcherBase : SlotSwitcherBase, IMultiModeSlotSwitcher
    {
        public IReadOnlyList<int> CurrentModes { get; private set; } = new List<int>();

        public override void Switch(int mode)
        {
            base.Switch(mode);
            CurrentModes = new List<int> { mode };
        }

        /// <summary>
        /// CurrentMode is left as it was; CurrentModes holds the given modes.
        /// </summary>
        public virtual void Switch(IReadOnlyList<int> modes)
        {
            foreach (var controller in ActivationControllers)
            {
                if (modes.Contains(controller.Mode))
                    controller.Activate();
                else
                    controller.Deactivate();
            }

            CurrentModes = modes;
        }

        public virtual async Task SwitchAsync(IReadOnlyList<int> modes)
        {
            await Task.WhenAll(ActivationControllers.Select(x => modes.Contains(x.Mode)
                ? x.ActivateAsync(CancellationToken.None)
                : x.DeactivateAsync(CancellationToken.None)));
            CurrentModes = modes;
        }
    }
}
