/*
 * Footer that, while IsRandomMultiplierActive is set, shows each win divided by MultiplierValue;
 * otherwise the base handler shows the win unchanged.
 */
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot146
{
    internal class Slot146FooterComponent : FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>
    {
        public bool IsRandomMultiplierActive { get; set; }
        public long MultiplierValue { private get; set; }

        public override void Handle(SlotEvents.Win message)
        {
            if (IsRandomMultiplierActive)
            {
                // Integer division: a Count of 500 with MultiplierValue 5 shows 100, and a
                // MultiplierValue of zero throws.
                _footer.SetWin(message.Count / MultiplierValue, (long)message.FreeSpinsAmount);
            }
            else
            {
                base.Handle(message);
            }
        }
    }
}
