/*
 * Footer that shows the total win only during free spins. It animates the total-win digits over
 * 1000 ms and writes a comma-separated copy into the win text. Enabling additional free-spins mode
 * turns on the free-spins texts, records the flag for the footer component and resets the total
 * text to "0".
 */
using Monosyne.Scene.V3;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.SlotUi.Footer;
using Slots.Common.Utils;
using ResponseWrapper = TelmeRia.Slot.ResponseWrapper;

namespace TelmeRia.Slot.Slot.Slot115.Footer
{
    class Slot115Footer : TelmeRia.Slot.Footer.FooterWithTotalWinWithoutLines
    {
        public bool IsActiveFreeSpinsTexts { get; private set; }

        public Slot115Footer(ResponseWrapper responseWrapper, IEventAggregator eventAggregator) : base(responseWrapper.AutoSpinEnabled, eventAggregator)
        {

        }

        public override void SetTotalWin(long totalWin)
        {
            // Calls with a zero or negative total, or outside free spins, do nothing, so both
            // texts keep their previous values.
            if(totalWin > 0 && IsFreeSpins)
            {
                ActionHelpers.AnimateDigitValue(TotalWinText, totalWin, 1000);
                SlotFooter.WinText.TextRenderer.Text = TelmeRia.StringFormater.StringSeparatedByCommaFromNumber(totalWin);
            }
        }

        public override void SetAdditionalFreeSpinsMode(bool enable)
        {
            SetActiveFreeSpinsTexts(enable);
            // Slot115FooterComponent reads this flag to decide whether a Win updates the display
            // or is only stored.
            IsActiveFreeSpinsTexts = enable;
            if(enable)
            {
                TotalWinText.GetFormattedTextLine().Text = Slot115Constants.TotalWinStartValue;
            }
        }
    }
}
