using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups.ProgressBonus;

namespace TelmeRia.Slot
{
    /// <summary>
    /// The progress bar's win popup filled in one chained call: EndProgressBonusPopupV3's texts, which a
    /// machine's popup extends (Slot117 also fills the shaded copies).
    /// </summary>
    public class ProgressBonusWinPopup : EndProgressBonusPopupV3
    {
        public ProgressBonusWinPopup(ContainerNode node) : base(node)
        {
        }

        public virtual ProgressBonusWinPopup WithParams(double multiplier, double progressivePrize, double winAmount)
        {
            Init(multiplier, progressivePrize, winAmount);
            return this;
        }
    }
}
