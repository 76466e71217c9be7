/*
 * Footer whose skip handling runs the base behaviour and then sets _isSkip back to false, whatever
 * the base left in it.
 */
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot94
{
    class CabaretFooter : SpinStopFooter
    {
        public CabaretFooter(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        public override void ToSkip()
        {
            base.ToSkip();
            _isSkip = false;
        }
    }
}
