/*
 * Footer controller that holds back win updates and deceleration handling while respins run, and
 * otherwise uses the base total-win footer behaviour. Respin state comes from the previous and
 * current spin responses. Entering the make-request state during respins calls ToBusyStop on the
 * footer. SetTotalWin lets the win updater push a value straight to the view.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Events.ReelsEvents;
using Monosyne.Fsm;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot253.Footer
{
    internal class Slot253FooterComponent : FooterWithTotalWinComponent<Slot253Footer>, ITotalWinController
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;

        /// <summary>
        /// Previous may be null on the first spin, but Current must be set. A non-zero previous
        /// count keeps this true on the spin that drops the current count to zero, so the last
        /// respin is still treated as a respin.
        /// </summary>
        private bool IsOnRespins => (_responseProvider.Previous != null && _responseProvider.Previous.ReSpinCount != 0) || _responseProvider.Current.ReSpinCount > 0;

        public Slot253FooterComponent(IResponseProvider<SpinResponse> responseProvider, IGameStateMachine<SpinResponse> stm)
        {
            _responseProvider = responseProvider;
            _stm = stm;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Detached in Unsubscribe before the base unsubscribes, the reverse of this order.
            _stm.GetMakeRequest().Entered += CheckRespins;
        }

        public override void Unsubscribe()
        {
            _stm.GetMakeRequest().Entered -= CheckRespins;
            base.Unsubscribe();
        }

        private void CheckRespins()
        {
            if (IsOnRespins)
            {
                _footer.ToBusyStop();
            }
        }

        public override void Handle(UpdateCount message)
        {
            base.Handle(message);
            // Runs after the base handling, so the indicator is emptied after every count update.
            Footer.SlotFooter.Indicator_Empty();
        }

        protected override void SetWin(long count, long winAmount)
        {
            if (IsOnRespins)
            {
                return;
            }
            // The arguments shift position: count goes in as the footer's win and winAmount as its
            // free-spins amount.
            _footer.SetWin(count, winAmount);
        }
        public void SetTotalWin(long value)
        {
            // The same value is passed for both amounts, so the footer shows it whether or not
            // free spins are active.
            Footer.SetWin(value, value);
        }

        public override void Handle(Decelerate message)
        {
            // Decelerate messages during respins never reach the base handler.
            if (IsOnRespins)
            {
                return;
            }
            base.Handle(message);
        }
    }
}
