/*
 * Keeps the footer's bet, win and respin mode in step with the game flow. On each request it uses
 * the random-wild condition to enter respin mode and shows a bet derived from the average bet.
 * Respin start and end events toggle _isFeatureActive, which makes reel stop and decelerate drive
 * busy footer states and replaces the shown win with the collapsing win. When the walking-wild
 * condition goes from satisfied to not, respin mode ends and the win is reset. UpdateBet falls
 * back to the bet manager's feature value whenever no positive average bet is given.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot153;
using TelmeRia.Slot.Slot.Slot214.Switcher;
using Slots.Common;
using Slots.Common.SlotUi.Footer;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot214.Footer
{
    class Slot214FooterComponent : FooterWithGameStateMachine<Slot214Footer>,
        IListener<Slot214Events.FreeSpinsModeUpdated>, IListener<Slot153Events.BonusStart>,
        IListener<RespinEvents.Start>, IListener<RespinEvents.End>
    {
        private readonly IConditionProvider _conditionProvider;
        private Slot214Footer _footerWithAverageBet;
        private ICondition<SpinResponse> _walkingWildCondition;
        private ICondition<SpinResponse> _randomCondition;
        private bool _isFeatureActive;

        public Slot214FooterComponent(IConditionProvider conditionProvider)
        {
            _conditionProvider = conditionProvider;
        }

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // The typed reference is kept for the bet setters; the cast throws
            // InvalidCastException if the base creates a footer of another type.
            return _footerWithAverageBet = (Slot214Footer)base.CreateFooter(context, footerScene);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            // Detaches only when a state machine exists; base.Unsubscribe runs either way.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            _randomCondition = _conditionProvider.GetCondition<ICondition<SpinResponse>>(Slot214Constants.RandomWildActive);
            _walkingWildCondition = _conditionProvider.GetCondition<ICondition<SpinResponse>>(Slot214Constants.WalkingWildActive);
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // This only switches respin mode on; it is switched off by BonusStart,
            // RespinEvents.End and the walking-wild check in Accelerate.
            var isReSpin = _randomCondition.IsSatisfied(current);
            if (isReSpin)
            {
                _footer.SetReSpinMode(true);
            }

            // Example: with free-spin mode -1 and no respin, the shown bet is left as it is; with
            // mode 0 or above, or during a respin, it is recomputed.
            if (current.freeSpinModeId >= 0 || isReSpin)
            {
                SetFooterBet(current);
            }
        }

        public void Handle(Slot214Events.FreeSpinsModeUpdated message)
        {
            // Only mode 1 zeroes the win text.
            if (message.ModeId == 1)
            {
                (_footer as Slot214Footer)?.ResetWinOnFreeSpins();
            }
        }

        public override void Handle(SlotEvents.Win message)
        {
            // During a feature outside any free-spin mode (id below 0), the incoming win is
            // replaced with the response's CollapsingWinAmount before base handling.
            if (_isFeatureActive && CurrentResponse.freeSpinModeId < 0)
            {
                message = new SlotEvents.Win(CurrentResponse.CollapsingWinAmount);
            }
            base.Handle(message);
        }

        protected override void SetWin(long count, long winAmount)
        {
            // The win is skipped only when the previous response was in mode 0 and the current one
            // is in mode 1; with no previous response it is always set.
            if (CurrentResponse.freeSpinModeId != 1 ||
                PreviousResponse == null || PreviousResponse.freeSpinModeId != 0)
            {
                base.SetWin(count, winAmount);
            }
        }

        public void Handle(Slot153Events.BonusStart message)
        {
            _footer.SetReSpinMode(false);
            _footer.ResetWin();
        }

        public void Handle(RespinEvents.Start message)
        {
            _isFeatureActive = true;
            _footer.SetReSpinMode(true);
        }

        public void Handle(RespinEvents.End message)
        {
            _isFeatureActive = false;
            _footer.SetReSpinMode(false);
            // With no free spins left, UpdateBet(0) makes the total bet fall back to the bet
            // manager's feature value.
            if (CurrentResponse.FreeSpins.Count == 0)
            {
                UpdateBet(0);
            }
        }

        public override void Handle(ReelsEvents.Stop message)
        {
            if (_isFeatureActive)
            {
                // While the feature runs, reel stop and decelerate only move the footer to busy
                // states, and base handling is skipped.
                _footer.ToBusySpin();
            }
            else
            {
                base.Handle(message);
            }
        }

        public override void Handle(ReelsEvents.Accelerate message)
        {
            // True only on the spin where the walking-wild condition goes from satisfied in the
            // previous response to unsatisfied in the current one.
            if (!_walkingWildCondition.IsSatisfied(CurrentResponse) && _walkingWildCondition.IsSatisfied(PreviousResponse))
            {
                _footer.SetReSpinMode(false);
                _footer.ResetWin();
            }

            base.Handle(message);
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

        public override void Handle(Recovery message)
        {
            base.Handle(message);
            // After recovery the bet is recomputed from the restored response.
            SetFooterBet(CurrentResponse);
        }

        public override void Handle(End message)
        {
            // The bet is reset to the fallback before base handling of End.
            UpdateBet(0);
            base.Handle(message);
        }

        private void SetFooterBet(SpinResponse response)
        {
            // Example: an average bet of 0.5 on 20 lines gives 10.
            var value = response.GetAverageBet() * response.LinesCount;
            UpdateBet(value);
        }

        private void UpdateBet(double averageBet)
        {
            // Zero or a negative value falls back to TotalFeatureValue, yet SetAverageBet still
            // receives the original value; the cast to long drops any fraction, so 10.7 becomes
            // 10.
            var bet = averageBet > 0 ? averageBet : MachineEnvironment.BetManager.TotalFeatureValue;
            _footerWithAverageBet.SetAverageBet(averageBet);
            _footerWithAverageBet.SetTotalBet((long)bet);
        }
    }
}
