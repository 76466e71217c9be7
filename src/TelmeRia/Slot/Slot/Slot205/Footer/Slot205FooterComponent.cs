/*
 * Drives the footer from game-state transitions. During free spins, entering the request state
 * writes an average-bet-based total, and entering the stop state writes the free-spins win into
 * the footer captured in CreateFooter. Once a feature animation has started, Decelerate messages
 * keep the footer in busy-stop instead of the base handling until Stop clears the flag. Recovery
 * reapplies the bet from the current response. End clears the average bet, so the footer shows the
 * bet manager's total again.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Events.ReelsEvents;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Footer;
using Slots.Common;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot205.Footer
{
    internal class Slot205FooterComponent :
        FooterWithGameStateMachine<Slot205Footer>,
        IListener<Slot205Events.AnimationOnSpinStarted>
    {
        private bool _isFeatureActive;
        private Slot205Footer _footerWithAverageBet;

        /// <summary>
        /// True only when both responses exist and the previous one had free spins, whatever the
        /// current count is. This includes the spin where the current count has dropped to zero.
        /// </summary>
        private bool IsFreeSpins => CurrentResponse != null && PreviousResponse != null &&
                                    ((PreviousResponse.FreeSpins.Count > 0 && CurrentResponse.FreeSpins.Count == 0) ||
                                     (PreviousResponse.FreeSpins.Count > 0 && CurrentResponse.FreeSpins.Count > 0));

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // Keeps a typed reference to the footer the base creates. Every average-bet and win
            // call below goes through this field.
            return _footerWithAverageBet = (Slot205Footer)base.CreateFooter(context, footerScene);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
            GameStateMachine.Stop.ParamedEntered += SendWinMessage;
        }

        public override void Unsubscribe()
        {
            // The state machine may already be null at teardown, so the handlers are removed only
            // when it exists.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
                GameStateMachine.Stop.ParamedEntered -= SendWinMessage;
            }
            base.Unsubscribe();
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            if (IsFreeSpins)
                SetFooterBet(current);
        }

        protected void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            if (IsFreeSpins)
                _footerWithAverageBet.SetWin(current.WinAmount, (long)current.FreeSpinsAmount);
        }

        public void Handle(Slot205Events.AnimationOnSpinStarted message)
        {
            // Read by Handle(Decelerate) and cleared only in Handle(Stop).
            _isFeatureActive = true;
            _footer.ToBusyStop();
        }

        public override void Handle(Stop message)
        {
            _isFeatureActive = false;
            base.Handle(message);
        }

        public override void Handle(Decelerate message)
        {
            if (_isFeatureActive)
                _footer.ToBusyStop();
            else
                base.Handle(message);
        }

        public override void Handle(Recovery message)
        {
            base.Handle(message);
            SetFooterBet(CurrentResponse);
        }

        public override void Handle(End message)
        {
            // Passing 0 clears any stored average bet before the base handles End.
            UpdateFooter(0);
            base.Handle(message);
        }

        private void SetFooterBet(SpinResponse response)
        {
            // For example, an average bet of 2.5 over 20 lines gives 50. Outside free spins 0 is
            // passed, so UpdateFooter falls back to the bet manager's total.
            var averageBet = IsFreeSpins ? SpinResponseFeatureExtensions.GetAverageBet(response) * response.LinesCount : 0;
            UpdateFooter(averageBet);
        }

        private void UpdateFooter(double averageBet)
        {
            // SetAverageBet must come before SetTotalBet, because SetTotalBet reads the stored
            // value. When averageBet is positive, the footer displays that stored double rather
            // than the long passed here.
            var totalBet = averageBet > 0 ? averageBet : MachineEnvironment.BetManager.TotalFeatureValue;
            _footerWithAverageBet.SetAverageBet(averageBet);
            _footerWithAverageBet.SetTotalBet((long)totalBet);
        }
    }
}
