/*
 * Switches between modes with one activation controller per mode info. Initialize must run first,
 * because it creates the controllers that SwitchAsync filters by mode.
 */
using Monosyne.Ext;

using System.Collections.Generic;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher
{
    internal class Slot280SlotSwitcher : TelmeRia.Shared.Slot.MultiEngine.SlotSwitch.SlotSwitcherBase
    {
        private readonly IList<Slot280SlotActivationInfo> _modeInfos;

        public Slot280SlotSwitcher(IList<Slot280SlotActivationInfo> modeInfos)
        {
            _modeInfos = modeInfos;
        }

        public override void Initialize()
        {
            foreach (var modeInfo in _modeInfos)
            {
                // The info's engines and scenes swap places here to match the controller's
                // parameter order.
                var activationController = new Slot280SlotActivationController(modeInfo.ModeId, modeInfo.Scenes, modeInfo.Engines, modeInfo.ActiveState, modeInfo.InactiveState, modeInfo.AnimActiveState, modeInfo.AnimInactiveState);
                ActivationControllers.Add(activationController);
            }
        }

        public override async Task SwitchAsync(int mode, CancellationToken token)
        {
            // The target mode is activated before any other mode is deactivated, so for a while
            // both modes' engines are active at once.
            await Task.WhenAll(ActivationControllers.Where(x => x.Mode == mode).Select(x => x.ActivateAsync(token)));
            // Only controllers still marked active are deactivated, which skips modes that are
            // already off.
            await Task.WhenAll(ActivationControllers.Where(x => x.Mode != mode && x.IsActive).Select(x => x.DeactivateAsync(token)));

            // A cancellation goes on to the caller, so the mode is recorded only when the
            // animations ran to the end.
            this.CurrentMode = mode;
        }
    }
}
