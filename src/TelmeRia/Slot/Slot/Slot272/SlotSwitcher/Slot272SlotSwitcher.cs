/*
 * Switches modes through one activation controller per SlotActivationInfo. Initialize must run
 * before Switch, or there are no controllers to drive.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot272.SlotSwitcher
{
    public class Slot272SlotSwitcher : SlotSwitcherBase
    {
        private readonly IList<SlotActivationInfo> _modeInfos;

        public Slot272SlotSwitcher(IList<SlotActivationInfo> modeInfos)
        {
            _modeInfos = modeInfos;
        }

        public override void Initialize()
        {
            foreach (var modeInfo in _modeInfos)
            {
                var controller = new Slot272SlotActivationController(modeInfo.ModeId, modeInfo.Scenes,
                    modeInfo.Engines, modeInfo.ActiveState, modeInfo.InactiveState);
                ActivationControllers.Add(controller);
            }
        }

        public override void Switch(int mode)
        {
            // Controllers of other modes are deactivated first. When a node belongs to several
            // infos, this means the events of the chosen mode are posted last.
            ActivationControllers.Where(x => x.Mode != mode).ForEach(x => x.Deactivate());
            ActivationControllers.Where(x => x.Mode == mode).ForEach(x => x.Activate());
            CurrentMode = mode;
        }
    }
}
