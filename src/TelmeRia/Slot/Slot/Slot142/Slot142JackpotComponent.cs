/*
 * Jackpot component that reuses the Slot125 jackpot display and only changes its counter cell
 * layout, adding a 0.15 shift for '1' characters to the base cell provider.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot142
{
    internal class Slot142JackpotComponent : Slot125JackpotComponent
    {
        public Slot142JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig)
            : base(jackpotProgressiveIds, slotConfig)
        {
        }

        protected override CellPropsProvider GetCellPropsProvider()
        {
            return base.GetCellPropsProvider().WithCellShift('1', 0.15f);
        }
    }
}
