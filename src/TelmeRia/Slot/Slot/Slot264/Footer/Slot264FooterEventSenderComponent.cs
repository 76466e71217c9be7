/*
 * Footer event sender that sends no win message when the free-spins activity detector reports the
 * current spin, compared with the previous one, as the last free spin. Every other spin uses the
 * inherited Slot252 behaviour unchanged.
 */
using Slots.Common;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot252.Footer;

namespace TelmeRia.Slot.Slot.Slot264.Footer
{
    internal class Slot264FooterEventSenderComponent : Slot252FooterEventSenderComponent
    {
        private readonly IActivityFreeSpinsDetector _activityFreeSpinsDetector;

        public Slot264FooterEventSenderComponent(IEventAggregator eventAggregator, IActivityFreeSpinsDetector activityFreeSpinsDetector)
            : base(eventAggregator)
        {
            _activityFreeSpinsDetector = activityFreeSpinsDetector;
        }


        protected override void SendWinMessage(TelmeRia.Core.ReelNetAPI.SpinResponse current, TelmeRia.Core.ReelNetAPI.SpinResponse previous)
        {
            if (_activityFreeSpinsDetector.IsLastFreeSpin(current, previous))
                return;
            base.SendWinMessage(current, previous);
        }
    }
}
