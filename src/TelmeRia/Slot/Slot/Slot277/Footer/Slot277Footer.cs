/*
 * Footer variant that hides the free-spin counter and, while in free spins, turns a max-lines
 * press into a disabled stop.
 */
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot277.Footer
{
    internal class Slot277Footer : FooterWithTotalWinWithoutLines
    {
        public override bool IsFreeSpinCounterEnabled => false;

        public Slot277Footer(bool autoSpinEnabled, IEventAggregator eventAggregator) 
            : base(autoSpinEnabled, eventAggregator)
        {
        }
        
        /// <summary>
        /// Only stores the flag and does not call the base implementation.
        /// </summary>
        public override void SetFreeSpinMode(bool enable)
        {
            _isInFreeSpin = enable;
        }
        
        protected override void OnMaxLinesClicked()
        {
            // In free spins the press never reaches the base handler.
            if (_isInFreeSpin)
            {
                ToDisabledStop();
                return;
            }
            
            base.OnMaxLinesClicked();
        }
        
        /// <summary>
        /// Clears skip, locks the max-bet and upgrade controls, switches the spin button to
        /// disabled stop and sends StopPressed asynchronously.
        /// </summary>
        private void ToDisabledStop()
        {
            _isSkip = false;
            _maxBetView.Enable(false);
            SlotFooter.SetUpgradeButtonTouchable(false);
            _spinButton.ToDisabledStop();
            _eventAggregator.SendMessageAsync<TelmeRia.Slot.Events.FooterEvents.StopPressed>();
        }
    }
}
