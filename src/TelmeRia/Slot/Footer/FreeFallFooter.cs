/*
 * A footer without lines that adds a skip state and shows or hides a skip tooltip on request.
 */
namespace TelmeRia.Slot.Footer {
    using TelmeRia.Slot.SlotCommon;
    using Monosyne.Ext;
    using Slots.Common;

    class FreeFallFooter : FooterWithoutLines {

        public FreeFallFooter(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator) { }

        /// <summary>
        /// Does not call the base: it clears _isSpin, enables the skip button and puts the max-bet
        /// tooltip back to its default.
        /// </summary>
        public override void ToSkip() {
            _isSpin = false;
            _spinButton.ToEnabledSkip();
            SlotFooter.MaxBetTooltip_Default();
        }

        public void SkipMessageShow() {
            SlotFooter.SkipTooltip_SkipShow();
        }

        public void SkipMessageHide() {
            // Plays the hide animation only when the tooltip is in its "skip_show" state.
            if(SlotFooter.SkipTooltip.GetActiveStateId() == "skip_show") {
                SlotFooter.SkipTooltip_SkipHide();
            }
        }
    }
}
