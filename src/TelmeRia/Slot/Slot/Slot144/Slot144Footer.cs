/*
 * Slot144 footer that records the free-spin state but keeps the pays-both-ways display switched
 * off in both modes.
 */
using Slots.Common;
using TelmeRia.Slot.Footer;
using Autofac;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144Footer : FooterWithTotalWinWithoutLines
    {
        public Slot144Footer(bool autoSpinEnabled,
            IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        public override void SetFreeSpinMode(bool enable)
        {
            _isInFreeSpin = enable;
            SetPaysBothWaysEnable(false);
        }
    }
}
