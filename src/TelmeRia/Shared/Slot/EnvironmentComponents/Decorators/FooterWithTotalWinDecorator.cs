using Monosyne.Components;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's footer as IFooterWithTotalWin: every member goes to the footer that the footer component made
    /// on load, when it is used (as TotalWinAnimationComponent reads it).
    /// </summary>
    public class FooterWithTotalWinDecorator : IFooterWithTotalWin
    {
        private readonly FooterComponent _footerComponent;

        public FooterWithTotalWinDecorator(FooterComponent footerComponent)
        {
            _footerComponent = footerComponent;
        }

        private IFooterWithTotalWin Footer => (IFooterWithTotalWin)_footerComponent.Footer;

        public GameComponent TotalWinText => Footer.TotalWinText;

        public void SetActiveFreeSpinsTexts(bool enable) => Footer.SetActiveFreeSpinsTexts(enable);

        public void SetWin(long winAmount, long freeSpinsAmount = 0) => Footer.SetWin(winAmount, freeSpinsAmount);
    }
}
