/*
 * Footer that hides the free-spin counter; its free-spin mode switch records only the flag,
 * without calling the base method.
 */
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot273.Footer
{
    internal class Slot273Footer : FooterWithTotalWinWithoutLines
    {
        public Slot273Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator)
        {
        }

        public override bool IsFreeSpinCounterEnabled => false;

        public override void SetFreeSpinMode(bool enable)
        {
            _isInFreeSpin = enable;
        }
    }
}
