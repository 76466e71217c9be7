/*
 * Adds an UpdateTotalWin entry point to the footer's total-win digit animation. The double win is
 * cast to long, so fractions are dropped: 12.9 animates as 12.
 */
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot272.Footer
{
    // ReSharper disable once InconsistentNaming
    internal class Slot272TotalWinAnimationComponent : TotalWinAnimationComponent, ISlot272TotalWinAnimator
    {
        public Slot272TotalWinAnimationComponent(FooterComponent footerComponent) : base(footerComponent)
        {
        }

        public void UpdateTotalWin(double win)
        {
            StartDigitAnimation((long)win);
        }
    }
}
