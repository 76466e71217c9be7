/*
 * Keeps slot 137's footer event sending but suppresses the win message while respins are active.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot137.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot242.Footer
{
    /// <summary>
    /// Sends the footer's win message only outside respins: during respins the footer total follows the pigs
    /// (Slot242TotalWinAnimationComponent).
    /// </summary>
    internal class Slot242FooterEventSenderCopmonent : Slot137FooterEventSenderComponent
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Built here rather than injected, and called with a null first argument.
        /// </summary>
        private readonly IActivityReSpinDetector _respinDetector = new ReSpinsActivityEngineDetector();

        public Slot242FooterEventSenderCopmonent(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // Both responses go to the detector. Only when it reports respins inactive is the win
            // sent, with the spin's win amount and free spins amount.
            if (_respinDetector.IsActive(null, current, previous) == false)
                _eventAggregator.SendMessage(new SlotEvents.Win(current.WinAmount, current.FreeSpinsAmount));
        }
    }
}
