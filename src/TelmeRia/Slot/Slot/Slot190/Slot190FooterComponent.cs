/*
 * Keeps the footer in busy spin and busy stop states during the lock-it-link feature instead of
 * its normal reel stop and decelerate handling. The flag is set by the feature Start, which also
 * sets SkipIdle, and is cleared by End.
 */
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190FooterComponent : FooterWithTotalWinComponent, 
        IListener<LockItLinkEvents.Start>, IListener<LockItLinkEvents.End>
    {
        private bool _isFeatureActive;

        public void Handle(LockItLinkEvents.Start message)
        {
            _isFeatureActive = true;
            SkipIdle = true;
        }

        public void Handle(LockItLinkEvents.End message)
        {
            _isFeatureActive = false;
        }

        public override void Handle(ReelsEvents.Stop message)
        {
            // While the feature is active, a reels Stop maps to ToBusySpin and a Decelerate to
            // ToBusyStop, and the base handlers are skipped.
            if (_isFeatureActive)
            {
                _footer.ToBusySpin();
            }
            else
            {
                base.Handle(message);
            }
        }

        public override void Handle(ReelsEvents.Decelerate message)
        {
            if (_isFeatureActive)
            {
                _footer.ToBusyStop();
            }
            else
            {
                base.Handle(message);
            }
        }
    }
}
