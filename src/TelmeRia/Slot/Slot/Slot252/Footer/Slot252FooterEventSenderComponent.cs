/*
 * Replaces the inherited win message so that no win event is sent to the event aggregator while a
 * respin round is active.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot137.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot252.Footer
{
	internal class Slot252FooterEventSenderComponent : Slot137FooterEventSenderComponent
    {
        private readonly IEventAggregator _eventAggregator;

		private IActivityReSpinDetector _respinDetector = new ReSpinsActivityEngineDetector();

        public Slot252FooterEventSenderComponent(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
		{
			// The detector is created in place, not injected, and gets null as its first argument.
			// A Win event carrying the win and free-spins amounts goes out only when the detector
			// reports that respins are inactive.
			if (_respinDetector.IsActive(null, current, previous) == false)
				_eventAggregator.SendMessage(new SlotEvents.Win(current.WinAmount, current.FreeSpinsAmount));
		}
    }
}
