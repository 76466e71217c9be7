/*
 * Footer for this slot built on the Slot205 footer; it adds a way to zero the win text and keeps
 * the win on screen during a respin.
 */
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot214.Footer
{
    class Slot214Footer : Slot205.Footer.Slot205Footer
    {
        public Slot214Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator) { }

        public void ResetWinOnFreeSpins()
        {
            SlotFooter.WinText.TextRenderer.Text = "0";
        }

        public override void ResetWin()
        {
            // While _isInReSpin is set, the shown win is left in place instead of being reset.
            if (_isInReSpin) return;
            base.ResetWin();
        }
    }
}
