/*
 * Activation controller that only changes scene nodes. Activating posts the active-state event to
 * every slot object and deactivating posts the inactive-state event, while these overrides leave
 * the reel engines passed to the base untouched.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot272.SlotSwitcher
{
    public class Slot272SlotActivationController : SlotActivationController
    {
        public Slot272SlotActivationController(int mode, IReadOnlyList<AbstractNode> slotObjects,
            IReadOnlyList<ReelEngine> reelEngines, string activeState, string inactiveState) : base(mode, slotObjects, reelEngines,
            activeState, inactiveState)
        {
        }

        public override void Activate()
        {
            SlotObjects.ForEach(x => x.PostStateMachineEvent(ActiveState));
        }

        public override void Deactivate()
        {
            SlotObjects.ForEach(x => x.PostStateMachineEvent(InactiveState));
        }
    }
}
