/*
 * Footer component that a FooterLockerBridge can freeze. While the bridge is locked, Stop messages
 * and SetWin updates are ignored, and each lock change switches the footer to its busy-stop or
 * idle-spin view. Subscribe and Unsubscribe attach and detach the lock listener together with the
 * base subscriptions.
 */
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot253.Footer;

namespace TelmeRia.Slot.Slot.Slot263.Footer
{
    internal class Slot263FooterComponent : FooterWithTotalWinComponent<Slot253Footer>, ITotalWinController
    {
        private readonly FooterLockerBridge _locker;

        public Slot263FooterComponent(FooterLockerBridge locker)
        {
            _locker = locker;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _locker.StateChanged += OnLockChanged;
        }

        public override void Unsubscribe()
        {
            // Detached before the base teardown, in the reverse order of Subscribe.
            _locker.StateChanged -= OnLockChanged;
            base.Unsubscribe();
        }

        private void OnLockChanged(bool locked)
        {
            if (locked)
            {
                _footer.ToBusyStop();
            }
            else
            {
                _footer.ToIdleSpin();
            }
        }

        public override void Handle(Stop message)
        {
            // While locked, a Stop message is dropped entirely, so the base handling never runs
            // for it.
            if (!_locker.IsLocked)
            {
                base.Handle(message);
            }
        }

        protected override void SetWin(long count, long winAmount)
        {
            if (!_locker.IsLocked)
            {
                _footer.SetWin(count, winAmount);
            }
        }

        public void SetTotalWin(long value)
        {
            // Passes the same value as both arguments and, unlike SetWin, skips the lock check.
            Footer.SetWin(value, value);
        }
    }
}
