/*
 * Plays the slot objects' active or inactive animations and switches the reel engines on or off.
 * Each action is a sequence, so the engines' Active flag changes only after every object's
 * animation has finished.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot137
{
    public class Slot137SlotActivationController : SlotActivationController, IActionSlotActivationController
    {
        public Slot137SlotActivationController(int mode, IReadOnlyList<ControlNode> slotObjects, IReadOnlyList<ReelEngine> reelEngines, string activeState, string inactiveState) : base(mode, slotObjects, reelEngines, activeState, inactiveState)
        {
        }

        public AbstractIntervalAction GetActivateAction()
        {
            // The animations of all slot objects run in parallel. The reel engines are switched on
            // only once the longest animation has ended, so the reels do not start while the slot
            // is still appearing.
            return new SequenceInterval(
                new ParallelInterval(SlotObjects.Select(x => x.GetAnimation(ActiveState)).ToList()),
                new FuncIntervalAction(() => ReelEngines.ForEach(i => i.Active = true), true));
        }

        public AbstractIntervalAction GetDeactivateAction()
        {
            // This mirrors GetActivateAction. The engines are switched off only after every slot
            // object has played its inactive animation.
            return new SequenceInterval(
                new ParallelInterval(SlotObjects.Select(x => x.GetAnimation(InactiveState)).ToList()),
                new FuncIntervalAction(() => ReelEngines.ForEach(i => i.Active = false), true));
        }
    }
}
