/*
 * Footer without line display that empties its indicator each time free-spin mode is switched,
 * after the base class has applied the mode.
 */
using Slots.Common;
using TelmeRia.Shared.Slot.Common;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot240;

internal class Slot240Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
    : FooterWithTotalWinWithoutLines(autoSpinEnabled, eventAggregator)
{
    public override void SetFreeSpinMode(bool enable)
    {
        base.SetFreeSpinMode(enable);
        SlotFooter.Indicator_Empty();
    }
}
