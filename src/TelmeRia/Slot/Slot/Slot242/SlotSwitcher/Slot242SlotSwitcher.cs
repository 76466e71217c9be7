/*
 * Gives the inherited Slot137 switcher Slot242's node names for the regular and respin slots and
 * the name of the regular slot's show state. All switching behaviour is inherited.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using Monosyne.Components;
using Monosyne.Scene.Common.Interfaces;

namespace TelmeRia.Slot.Slot.Slot242.SlotSwitcher
{
    internal class Slot242SlotSwitcher : Slot137SlotSwitcher
    {
        protected override string RegularSlotName
        {
            get { return "regular_slot"; }
        }

        protected override string RespinSlotName
        {
            get { return "respin_slot"; }
        }

        protected override string RegularSlotShowStateName
        {
            get { return "show"; }
        }

        /// <summary>
        /// Every argument goes to the base constructor unchanged. This class adds only the three
        /// names above.
        /// </summary>
        public Slot242SlotSwitcher(IReadOnlyList<ReelEngine> reelEngines, ISlot137RespinCounterPanel respinCounterPanel,
            GameComponent slotScene, int animEngineIndex, int regularEngineIndex,
            ISlotSwitcherConfig switchConfig) : base(reelEngines, respinCounterPanel, slotScene, animEngineIndex, regularEngineIndex, switchConfig)
        {
        }
    }
}
