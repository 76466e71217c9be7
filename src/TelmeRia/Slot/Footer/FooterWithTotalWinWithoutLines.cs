/*
 * A footer without lines that exposes the footer's win text as its total-win field. It switches
 * the win title between "WIN:" and "TOTAL WIN:". While _isInFreeSpin is set, it ignores SetWin and
 * ResetWin, so the base win display keeps its value.
 */
namespace TelmeRia.Slot.Footer {
    using TelmeRia.Slot.SlotCommon;
    using Monosyne.Components;
    using Monosyne.Scene.V3;
    using Slots.Common;
    using Slots.Common.SlotUi.Footer;

    class FooterWithTotalWinWithoutLines : FooterWithoutLines, IFooterWithTotalWin {
        public GameComponent TotalWinText { get { return SlotFooter.WinText; } }

        public FooterWithTotalWinWithoutLines(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator) {
        }

        public override void PostConstruction(ISlotFooter scene) {
            base.PostConstruction(scene);
            // Starts with the regular "WIN:" label.
            SetActiveFreeSpinsTexts(false);
        }

        public void SetActiveFreeSpinsTexts(bool enable) {
            ((AbstractTextRendererNode)SlotFooter.TitleWinText).TextRenderer.Text = enable ? "TOTAL WIN:" : "WIN:";
        }

        public override void SetWin(long win, long freeSpinsAmount = 0) {
            // During free spins the shown win is left as it is.
            if(!_isInFreeSpin) {
                base.SetWin(win, freeSpinsAmount);
            }
        }

        public override void ResetWin() {
            if(!_isInFreeSpin) {
                base.ResetWin();
            }
        }
    }
}
