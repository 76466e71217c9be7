using System.Globalization;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Shared.Slot.Footer.FreeSpin
{
    /// <summary>
    /// Shows free spins in the footer's own indicator: its free spins state while they last, the
    /// empty one after, and the spins left in the footer's info text.
    /// </summary>
    public class DefaultFreeSpinsPanelStrategy : IFreeSpinsPanelStrategy
    {
        private ISlotFooter _slotFooter;

        public void SetSlotFooter(ISlotFooter slotFooter)
        {
            _slotFooter = slotFooter;
        }

        public void EnableFreeSpins(bool enable)
        {
            if (_slotFooter == null)
                return;

            if (enable)
                _slotFooter.Indicator_Freespins();
            else
                _slotFooter.Indicator_Empty();
        }

        public void UpdateFreeSpinsCounter(int counter, long totalFreeSpins, int increasingFreeSpinMultiplier = 1)
        {
            if (_slotFooter == null)
                return;

            _slotFooter.InfoText.TextRenderer.Text = counter.ToString(CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            _slotFooter = null;
        }
    }
}
