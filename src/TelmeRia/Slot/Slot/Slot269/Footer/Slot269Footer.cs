/*
 * Footer that blocks spin clicks, max-lines clicks and the return to idle while a finish animation
 * plays. An End event sets the lock. Completion of the respin-end animation clears it and then
 * performs the idle switch that had been blocked.
 */
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot269.Events;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot269.Footer
{
    internal class Slot269Footer : Slot253Footer, IListener<End>, IListener<ReSpinEndAnimationCompleted>
    {
        private bool _isOnFinishAnimation;

        public Slot269Footer(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {
        }

        protected override void DoClick()
        {
            if (!_isOnFinishAnimation)
            {
                base.DoClick();
            }
        }

        protected override void OnMaxLinesClicked()
        {
            if (!_isOnFinishAnimation)
            {
                base.OnMaxLinesClicked();
            }
        }

        public override void ToIdleSpin()
        {
            if (!_isOnFinishAnimation)
            {
                base.ToIdleSpin();
            }
        }

        public void Handle(End message)
        {
            _isOnFinishAnimation = true;
        }

        public void Handle(ReSpinEndAnimationCompleted message)
        {
            _isOnFinishAnimation = false;
            // Runs after the flag is cleared, so the guarded ToIdleSpin passes through to the
            // base.
            ToIdleSpin();
        }
    }
}
