/*
 * Slot235 footer whose win field shows a comma-separated number: the spin win outside free spins,
 * and the passed free-spins amount during them.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Footer;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235Footer : FooterWithTotalWinWithoutLines
    {
        public Slot235Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator)
        {
        }

        /// <summary>
        /// freeSpinsAmount defaults to 0, so a free-spins caller that omits it shows 0 rather than
        /// the win. The text scale is refit after every change.
        /// </summary>
        public override void SetWin(long win, long freeSpinsAmount = 0)
        {
            SetActiveFreeSpinsTexts(IsFreeSpins);
            SlotFooter.WinText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(IsFreeSpins ? freeSpinsAmount : win);
            TelmeRia.Shared.Utils.FixTextScale(SlotFooter.WinText);
        }
    }
}
