/*
 * Extends the base footer for free spins. While free spins are active, the win field shows the
 * free-spins total instead of the spin win. The total-bet field shows the stored average bet
 * whenever one above zero has been set, so SetAverageBet has to run before SetTotalBet.
 */
using TelmeRia.Slot.Slot.Slot144;
using Monosyne.Scene.V3;
using TelmeRia.Shared;
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot205.Footer
{
    internal class Slot205Footer : Slot144Footer
    {
        private double _averageBet;

        public Slot205Footer(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        public override void SetWin(long win, long freeSpinsAmount = 0)
        {
            // Switches the free-spins texts before writing, so the label matches whichever amount
            // is shown.
            SetActiveFreeSpinsTexts(IsFreeSpins);

            SlotFooter.WinText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(IsFreeSpins ? freeSpinsAmount : win);
            SlotFooter.WinText.FixTextScale();
        }

        public override void SetTotalBet(long totalBet)
        {
            // A zero average bet (the default, or set back with 0) falls back to the real total
            // bet. A positive one, such as 50.0, replaces it.
            var totalBetValue = _averageBet > 0 ? _averageBet : totalBet;
            SlotFooter.TotalBetText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(totalBetValue);
        }

        public void SetAverageBet(double averageBet)
        {
            _averageBet = averageBet;
        }
    }
}
