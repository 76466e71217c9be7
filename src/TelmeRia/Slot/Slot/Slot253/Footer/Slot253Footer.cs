/*
 * Footer view that shows a single total-win figure with comma separators, rescaled to fit its text
 * box. During free spins it also switches on the free-spins texts and shows the free-spins amount
 * instead of the spin win.
 */
using TelmeRia.Slot.Footer;
using Slots.Common;
using Monosyne.Ext;
using TelmeRia.Shared;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot253.Footer
{
    internal class Slot253Footer : FooterWithTotalWinWithoutLines
    {
        public Slot253Footer(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        public override void SetWin(long win, long freeSpinsAmount = 0)
        {
            if (SlotFooter == null)
            {
                return;
            }
            SetActiveFreeSpinsTexts(IsFreeSpins);
            // IsFreeSpins comes from the base footer, so a caller has to pass both amounts, and
            // only one of them is shown.
            SetTotalWinText(IsFreeSpins ? freeSpinsAmount : win);
        }

        private void SetTotalWinText(long value)
        {
            if (SlotFooter == null)
            {
                return;
            }
            SlotFooter.WinText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(value);
            Utils.FixTextScale(SlotFooter.WinText);
        }
    }
}
