/*
 * Replaces the footer win notification. A Win event with the spin's win and free-spins amount is
 * sent for each spin except the one the free-spins detector reports as the last free spin.
 */
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot205.Footer
{
    internal class Slot205FooterEventSenderComponent : FooterEventSenderComponent
    {
        private readonly IActivityFreeSpinsDetector _activityFreeSpinsDetector;
        private readonly IEventAggregator _eventAggregator;

        /// <inheritdoc />
        public Slot205FooterEventSenderComponent(IActivityFreeSpinsDetector activityFreeSpinsDetector,
                                                 IEventAggregator eventAggregator)
        {
            _activityFreeSpinsDetector = activityFreeSpinsDetector;
            _eventAggregator = eventAggregator;
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // On the last free spin this method sends nothing at all. Each other spin produces
            // exactly one Win message.
            if (!_activityFreeSpinsDetector.IsLastFreeSpin(current, previous))
                _eventAggregator.SendMessage(new SlotEvents.Win(current.WinAmount, current.FreeSpinsAmount));
        }
    }
}
