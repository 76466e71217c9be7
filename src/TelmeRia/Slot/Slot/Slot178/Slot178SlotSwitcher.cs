/*
 * Slot170 slot switcher whose only change is that switching to the regular slot mode also hides
 * the respin counter panel after the base switch action. Other modes keep the base action.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot170;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot178
{
    internal class Slot178SlotSwitcher : Slot170SlotSwitcher
    {
        public Slot178SlotSwitcher(IReadOnlyList<ReelEngine> reelEngines, ISlot137RespinCounterPanel counterPanel,
            GameComponent slotScene, int animEngineIndex, int regularEngineIndex, ISlotSwitcherConfig switchConfig) :
            base(reelEngines, counterPanel, slotScene, animEngineIndex, regularEngineIndex, switchConfig)
        {
        }

        protected override AbstractIntervalAction ModifySwitchAction(AbstractIntervalAction baseAction, int mode)
        {
            if (mode != SwitchConfig.RegularSlotMode)
            {
                return baseAction;
            }

            // The hide is placed after the base action in a sequence rather than run alongside it.
            return new SequenceInterval(baseAction, new FuncIntervalAction(RespinCounterPanel.Hide));
        }
    }
}
