/*
 * Writes a wheel wedge's multiplier label into a bitmap text node, or blanks the label.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CashbackLulu
{
    internal class LuluWheelMultiplierWedge
    {
        private readonly BitmapTextNode _wedgeText;

        public LuluWheelMultiplierWedge(BitmapTextNode wedgeText)
        {
            _wedgeText = wedgeText;
        }

        public void SetAmount(double amount)
        {
            // The custom format "##.#" keeps at most one decimal and drops leading zeros, so 2.5
            // shows "x2.5" and 0.5 shows "x.5".
            _wedgeText.TextRenderer.Text = $"x{amount:##.#}";
        }

        public void ResetAmount()
        {
            _wedgeText.TextRenderer.Text = string.Empty;
        }
    }
}
