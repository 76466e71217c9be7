/*
 * Switches slot modes by deactivating every activation controller, activating only those whose
 * Mode matches, and then recording the new mode.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot252.SlotSwitcher
{
    internal class Slot252SlotSwitcher : Slot253SlotSwitcher
    {
        public Slot252SlotSwitcher(IList<SlotActivationInfo> modeInfos) : base(modeInfos)
        {
        }

        public override void Switch(int mode)
        {
            // Deactivating everything first leaves nothing from the previous mode active. A mode
            // with no matching controller leaves all controllers deactivated.
            ActivationControllers.ForEach(x => { x.Deactivate(); });

            ActivationControllers.Where(x => x.Mode == mode).ForEach(
                (x) => { x.Activate(); });

            CurrentMode = mode;
        }
    }
}
