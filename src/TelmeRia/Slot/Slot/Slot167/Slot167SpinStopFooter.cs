using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot167
{
    /// <summary>
    /// Slot167's footer: the slot lock events (jackpot, big video) disable its spin button and controls,
    /// the unlock gives them back as at an idle spin.
    /// </summary>
    internal class Slot167SpinStopFooter : SpinStopFooter
    {
        public Slot167SpinStopFooter(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        public void SetFooterEnable(bool enable)
        {
            if (enable)
            {
                ToIdleSpin();
            }
            else
            {
                ToBusySpin();
            }
        }
    }
}
