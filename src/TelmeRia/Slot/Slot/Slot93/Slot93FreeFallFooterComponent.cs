/*
 * Adapts the free-fall footer to the Slot93 plan builder: the skip transition is ignored for a
 * lone win on line index 0, SandFallShow puts the footer into its busy-spin state, and
 * GiantIconShow moves straight to the internal skip state.
 */
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot93
{
    internal class Slot93FreeFallFooterComponent : FreeFallFooterComponent,
        Slots.Common.IListener<Slot93Events.SandFallShow>,
        Slots.Common.IListener<Slot93Events.GiantIconShow>
    {
        protected override void ToSkip(TelmeRia.Core.ReelNetAPI.SpinResponse current, TelmeRia.Core.ReelNetAPI.SpinResponse previous)
        {
            if (current.WinLines.Count == 1 && current.WinLines[0].LineIndex == 0)
                return;

            base.ToSkip(current, previous);
        }

        public void Handle(Slot93Events.SandFallShow message)
        {
            _freeFallFooter.ToBusySpin();
        }

        public void Handle(Slot93Events.GiantIconShow message)
        {
            base.ToSkipInternal();
        }
    }
}
