/*
 * Footer behaviour for this slot during respins: while respins are running, the spin-stop and
 * decelerate messages put the footer into its busy states instead of the base handling. Outside
 * respins the base handling runs. The free-spin start count is taken straight from the message
 * amount.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot137.Footer
{
    internal class Slot137FooterComponent<TFooter> : FooterWithTotalWinComponent<TFooter>
        where TFooter : SpinStopFooter
    {
        public override void Handle(Stop message)
        {
            if (GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0)
            {
                base.Handle(message);
                return;
            }

            _footer.ToBusySpin();
        }

        public override void Handle(Decelerate message)
        {
            var stopResult = GameStateMachine.Stop.CurrentResponse;
            // The base handling runs only when neither the previous nor the current response has
            // respins. A response that ends a respin sequence, with the previous count nonzero and
            // the current count zero, still shows the busy stop.
            if (GameStateMachine.Stop.PreviousResponse.ReSpinCount == 0 && stopResult.ReSpinCount == 0)
            {
                base.Handle(message);
                return;
            }

            _footer.ToBusyStop();
        }

        protected override int GetFreeSpinsStartCount(Base message)
        {
            return (int)message.FreeSpinsAmount;
        }
    }
}
