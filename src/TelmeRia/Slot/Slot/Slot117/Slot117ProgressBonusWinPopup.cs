/*
 * Fills the shade text layers of a progress bonus win popup after the base WithParams runs: one
 * with the prize alone, and one with a formula line, e.g. pool 1000, multiplier 3 and prize 3000
 * give the formatted 1000, " X 3=" and the formatted 3000.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot117
{
    internal class Slot117ProgressBonusWinPopup : ProgressBonusWinPopup
    {
        private const string TOTALWIN_TEXT_SHADE = "totalwin_text_shade";
        private const string FORMULA_TEXT_SHADE = "formula_text_shade";

        public Slot117ProgressBonusWinPopup(ContainerNode node) : base(node)
        {
        }

        public override ProgressBonusWinPopup WithParams(double multiplier, double progressivePrize, double winAmount)
        {
            base.WithParams(multiplier, progressivePrize, winAmount);
            var prize = progressivePrize.ToCommaSeparatedString();
            this.BfSearch<BitmapTextNode>(TOTALWIN_TEXT_SHADE).TextRenderer.Text = prize;
            this.BfSearch<BitmapTextNode>(FORMULA_TEXT_SHADE).TextRenderer.Text =
                $"{winAmount.ToCommaSeparatedString()} X {multiplier}={prize}";
            return this;
        }
    }
}
