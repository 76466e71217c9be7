using Slots.Common.SlotUi.Footer;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.PririTix;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Footer
{
    /// <summary>
    /// Footer of the free fall machines on FreeFallFooter. When a spin with win lines leaves the
    /// regular spin state (its win lines play, then its fall; a bonus has no fall), the
    /// spin button turns to skip and the skip tooltip shows, outside auto spin, as the respin footer of
    /// Slot94 does; the tooltip hides on the press and when the next spin starts.
    /// </summary>
    internal class FreeFallFooterComponent : FooterWithGameStateMachine
    {
        protected FreeFallFooter _freeFallFooter;

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            _freeFallFooter = PostConstructionFactory.Create(
                () => new FreeFallFooter(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator), footerScene);
            return _freeFallFooter;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.RegularSpin.ParamedExited += ToSkip;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.RegularSpin.ParamedExited -= ToSkip;
            }

            base.Unsubscribe();
        }

        protected virtual void ToSkip(SpinResponse current, SpinResponse previous)
        {
            if (current.WinLines.Count > 0 && !current.IsBonus && !_footer.IsAutoSpins)
            {
                ToSkipInternal();
            }
        }

        protected void ToSkipInternal()
        {
            _freeFallFooter.ToSkip();
            _freeFallFooter.SkipMessageShow();
        }

        public override void Handle(Events.FooterEvents.StopPressed message)
        {
            _freeFallFooter.SkipMessageHide();
            base.Handle(message);
        }

        public override void Handle(Events.ReelsEvents.Accelerate message)
        {
            _freeFallFooter.SkipMessageHide();
            base.Handle(message);
        }
    }
}
