/*
 * Footer variant that exposes the footer scene's win text node as TotalWin and passes construction
 * straight to SpinStopFooter.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using TelmeRia.Slot.Footer;

    using Monosyne.Scene.V3;

    using Slots.Common;

    internal class Slot80Footer : SpinStopFooter
    {
        public Slot80Footer(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        public BitmapTextNode TotalWin
        {
            get
            {
                return SlotFooter.WinText;
            }
        }
    }
}
