/*
 * Extends the Slot137 switcher so that a switch back to regular mode also plays the jackpot
 * panel's show animation after the base switch finishes.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170SlotSwitcher : Slot137SlotSwitcher
    {
        GameComponent jackpotPanel;
        public Slot170SlotSwitcher(IReadOnlyList<ReelEngine> reelEngines, ISlot137RespinCounterPanel counterPanel, GameComponent slotScene, int animEngineIndex, int regularEngineIndex, ISlotSwitcherConfig switchConfig)
            : base(reelEngines, counterPanel, slotScene, animEngineIndex, regularEngineIndex, switchConfig)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // This must run before any switch, since ModifySwitchAction reads jackpotPanel without
            // a check.
            jackpotPanel = SlotScene.FindById("jackpot");
        }

        protected override AbstractIntervalAction ModifySwitchAction(AbstractIntervalAction baseAction, int mode)
        {
            // Other modes, such as respin mode 1 and free spin mode -1 in Slot170Config, keep the
            // base action unchanged.
            if (mode != SwitchConfig.RegularSlotMode)
            {
                return baseAction;
            }

            return new SequenceInterval(baseAction,
                jackpotPanel.GetAnimation("show")
                );
        }
    }
}
