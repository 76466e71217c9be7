/*
 * Reuses the Slot137 sticky-icon component and only sets a draw-order offset of 5 for the sticky
 * frame; constructor arguments pass straight to the base.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot137;

namespace TelmeRia.Slot.Slot.Slot204.Icon.Sticky
{
    internal class Slot204StickyIconComponent : Slot137StickyIconComponent
    {
        protected override int StickyIconFrameDrawOrderOffset => 5;

        public Slot204StickyIconComponent(IEnumerable<int> triggerIconIds, int stickyFrameIconId, int stickyIconId, int regularEngineIndex,
            params int[] staticEngineIndexes) : base(triggerIconIds, stickyFrameIconId, stickyIconId, regularEngineIndex, staticEngineIndexes)
        {
        }
    }
}
