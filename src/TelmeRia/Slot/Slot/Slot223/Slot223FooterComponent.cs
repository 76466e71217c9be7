/*
 * Keeps the footer's total bet and average bet in step with the game state machine. After
 * Subscribe, entering free spins from a scatter and returning from free spins to idle both call
 * SetFooterBet, and so does recovery. The End message clears the average bet before the base
 * handling runs. SetFooterBet writes to the footer captured by CreateFooter, so CreateFooter must
 * run before any of these events.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot223
{
    internal class Slot223FooterComponent : FooterWithGameStateMachine<Slot223Footer>
    {
        private Slot223Footer _footerWithAverageBet;
        /// <summary>
        /// True only when the previous response awarded free spins and the current response is in a
        /// non-zero game stage.
        /// </summary>
        private bool IsSuperFreeSpins => LastResponse.FreeSpins.Count > 0 && CurrentResponse.GameStage != 0;

        protected override SpinStopFooter CreateFooter(SlotCommon.LoadContext context,
            Slots.Common.SlotUi.Footer.ISlotFooter footerScene)
        {
            return _footerWithAverageBet = (Slot223Footer) base.CreateFooter(context, footerScene);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.ScatterToFreeSpin.Triggered += OnFreeSpinsStarted;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }

        public override void Unsubscribe()
        {
            // Guarded because GameStateMachine can be null at this point; the base unsubscribe
            // still runs either way.
            if (GameStateMachine != null)
            {
                GameStateMachine.ScatterToFreeSpin.Triggered -= OnFreeSpinsStarted;
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }

            base.Unsubscribe();
        }

        private void OnFreeSpinsStarted(Monosyne.Events.Event e)
        {
            SetFooterBet(CurrentResponse);
        }

        private void OnFreeSpinsEnded(Monosyne.Events.Event e)
        {
            SetFooterBet(CurrentResponse);
        }

        public override void Handle(Recovery message)
        {
            base.Handle(message);
            SetFooterBet(CurrentResponse);
        }

        public override void Handle(End message)
        {
            _footerWithAverageBet.SetAverageBet(0);
            base.Handle(message);
        }

        protected virtual void SetFooterBet(SpinResponse response)
        {
            // Example: in super free spins with an average bet of 2.5 and 20 lines, both the
            // average and the total bet become 50. Otherwise the average bet is 0 and the total
            // falls back to the bet manager's TotalFeatureValue. The cast to long drops fractions,
            // so 50.7 shows as 50.
            var betInFreeSpins = IsSuperFreeSpins ? response.GetAverageBet() * response.LinesCount : 0d;
            var totalBet = betInFreeSpins > 0 ? betInFreeSpins : MachineEnvironment.BetManager.TotalFeatureValue;

            _footerWithAverageBet.SetAverageBet(betInFreeSpins);
            _footerWithAverageBet.SetTotalBet((long) totalBet);
        }
    }
}
