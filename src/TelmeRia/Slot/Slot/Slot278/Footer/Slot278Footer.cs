/*
 * Footer that shows the total win as comma-separated text and ignores per-spin win updates and
 * resets while a respin sequence runs. A respin start event sets a flag and the end event clears
 * it. SetWin and ResetWin check that flag before handing off to the base footer, so the shown win
 * stays fixed through respins. These handlers run only for messages delivered to this listener.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Footer;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot278.Footer
{
    internal class Slot278Footer: FooterWithTotalWinWithoutLines, IListener<RespinEvents.Start>, IListener<RespinEvents.End>
    {
        /// <summary>
        /// Set by RespinEvents.Start and cleared by RespinEvents.End. While it is true, SetWin and
        /// ResetWin return without touching the display.
        /// </summary>
        private bool _isOnReSpins;
        public Slot278Footer(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        public override void SetTotalWin(long win)
        {
            // Returns without effect when the footer scene is not available yet, so a total sent
            // before it exists is dropped rather than failing.
            if (SlotFooter == null)
            {
                return;
            }

            SlotFooter.WinText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(win);
            Utils.FixTextScale(SlotFooter.WinText);
        }

        public override void SetWin(long win, long freeSpinsAmount = 0)
        {
            if (_isOnReSpins)
            {
                return;
            }
            base.SetWin(win, freeSpinsAmount);
        }

        public override void ResetWin()
        {
            if (_isOnReSpins)
            {
                return;
            }
            base.ResetWin();
        }

        public void Handle(RespinEvents.Start message)
        {
            _isOnReSpins = true;
        }

        public void Handle(RespinEvents.End message)
        {
            _isOnReSpins = false;
        }
    }
}
