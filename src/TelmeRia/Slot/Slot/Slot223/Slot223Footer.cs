/*
 * Reuses the base footer but shows win amounts only outside free spins. It switches the indicator
 * between free-spins and empty whenever free-spin mode changes.
 */
using TelmeRia.Slot.Slot.Slot205.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot223
{
    internal class Slot223Footer : Slot205Footer
    {
        public Slot223Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator)
        {
        }

        /// <summary>
        /// While _isInFreeSpin is set, the win text stays unchanged and freeSpinsAmount is ignored.
        /// Otherwise the formatted win goes into WinText and its scale is refit.
        /// </summary>
        public override void SetWin(long win, long freeSpinsAmount = 0)
        {
            if (_isInFreeSpin==false)
            {
                SlotFooter.WinText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(win);
                Shared.Utils.FixTextScale(SlotFooter.WinText);
            }
        }

        public override void SetFreeSpinMode(bool enable)
        {
            base.SetFreeSpinMode(enable);
            if (enable)
                SlotFooter.Indicator_Freespins();
            else
                SlotFooter.Indicator_Empty();
        }
    }
}
