/*
 * Footer for Slot138. It passes its settings straight to FooterWithOverlayPanel and exposes the
 * slot footer's win text node as WinText.
 */
using TelmeRia.Slot.Footer;
using Slots.Common;
using Monosyne.Scene.V3;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot138
{
    internal class Slot138Footer : FooterWithOverlayPanel
    {
        public Slot138Footer(
            bool autoSpinEnabled,
            IEventAggregator eventAggregator,
            string freeSpinCounterName,
            string totalWinTextName)
            : base(autoSpinEnabled, eventAggregator, freeSpinCounterName, totalWinTextName)
        {
        }

        public BitmapTextNode WinText => SlotFooter.WinText;
    }
}
