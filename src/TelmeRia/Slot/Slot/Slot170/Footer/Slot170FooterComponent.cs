/*
 * Adapts the inherited footer handling to respins. While respins remain, a stop keeps the footer
 * busy in respin mode. Only when the count reaches zero does it leave respin mode and fall back to
 * the base stop handling.
 */
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Slot.Slot137.Footer;

namespace TelmeRia.Slot.Slot.Slot170.Footer
{
    internal class Slot170FooterComponent : Slot137FooterComponent
    {
        public override void Handle(Stop message)
        {
            if (GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0)
            {
                // Respin mode is cleared only on the stop that ends a round, which is detected by
                // a previous count above zero.
                if (GameStateMachine.Stop.PreviousResponse?.ReSpinCount > 0)
                {
                    _footer.SetReSpinMode(false);
                }

                base.Handle(message);
            }
            else
            {
                _footer.SetReSpinMode(true);
                _footer.ToBusySpin();
            }
        }

        public override void Handle(Accelerate message)
        {
            // The shown win is kept while in respin mode and reset only outside it.
            if (!_footer.IsReSpins)
            {
                _footer.ResetWin();
            }

            _footer.ToBusySpin();
            _footer.OnReelsAccelerate();
        }
    }
}
