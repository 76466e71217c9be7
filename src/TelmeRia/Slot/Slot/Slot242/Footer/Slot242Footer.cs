using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot242.Footer
{
    /// <summary>
    /// The footer of slot 242 and the machines built on it: a footer with a total win and without
    /// lines.
    /// </summary>
    internal class Slot242Footer : FooterWithTotalWinWithoutLines
    {
        public Slot242Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator)
        {
        }
    }
}
