/*
 * Keeps the slot footer's buttons, counters and modes in step with game events: bets and lines,
 * popups, auto-spin, reel motion, skip, and the scatter, free-spin and bonus features. Each Handle
 * method turns one event into calls on _footer, and the current coin balance is read from
 * _gameSession. The handlers share one flag, SkipIdle. It keeps the footer busy instead of
 * returning to idle spin while a feature is pending. Feature and popup handlers raise it, and the
 * reel-stop, auto-spin-start and free-spin-end handlers clear it.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.SlotUi.Footer;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using EventArgs = TelmeRia.Core.EventArgs;
using SlotEvents = TelmeRia.Shared.Slot.Events.SlotEvents;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;
using FooterEvents = TelmeRia.Slot.Events.FooterEvents;
using SkipEvents = TelmeRia.Slot.Events.SkipEvents;

namespace TelmeRia.Slot.Footer {
    public class FooterComponent: BaseFooterComponent,
        IListener<LinesChanged>,
        IListener<BetChanged>,
        IListener<BetAndLinesChanged>,
        IListener<SlotEvents.PopupIsOpened>,
        IListener<SlotEvents.PopupIsClosed>,
        IListener<SlotEvents.OutOfCoinsPopup>,
        IListener<SlotEvents.Win>,
        IListener<SlotEvents.ScatterInResult>,
        IListener<SlotEvents.ScatterIsFinished>,
        IListener<SlotEvents.ScatterIsStarted>,
        IListener<SlotEvents.FreeSpinInResult>,
        IListener<EventArgs.FreeSpins.UpdateCount>,
        IListener<EventArgs.FreeSpins.Recovery>,
        IListener<EventArgs.FreeSpins.Start>,
        IListener<EventArgs.FreeSpins.Started>,
        IListener<EventArgs.FreeSpins.End>,
        IListener<EventArgs.FreeSpins.Ended>,
        IListener<SlotEvents.BonusInResult>,
        IListener<AutoSpinEvents.Start>,
        IListener<AutoSpinEvents.End>,
        IListener<AutoSpinEvents.Resume>,
        IListener<ReelsEvents.Accelerate>,
        IListener<ReelsEvents.Decelerate>,
        IListener<ReelsEvents.Stop>,
        IListener<FooterEvents.StopPressed>,
        IListener<FooterEvents.FooterModeEvent>,
        IListener<FooterEvents.DoForceSpin>,
        IListener<SkipEvents.Enabled>,
        IListener<SkipEvents.Disabled>,
        IListener<SlotEvents.UpgradeButtonHideEvent>,
        IListener<FooterEvents.ShowChestTooltip>
    {
        /// <summary>
        /// When true, reel stop keeps the spin button busy, and closing a popup or finishing a
        /// scatter leaves the footer where it is instead of going to idle spin. Decelerate clears
        /// the flag and Stop reads it, so a value meant for Stop has to be set after Decelerate.
        /// The free-spin, scatter and bonus "in result" handlers set it.
        /// </summary>
        protected virtual bool SkipIdle { get; set; }

        /// <summary>
        /// A nonzero CurrentFreeSpins wins; zero falls back to the total. For example, current 0
        /// and total 10 gives 10, while current 3 and total 10 gives 3.
        /// </summary>
        protected virtual int GetFreeSpinsStartCount(EventArgs.FreeSpins.Base message) {
            return message.CurrentFreeSpins != 0 ? message.CurrentFreeSpins : message.TotalFreeSpins;
        }

        /// <summary>
        /// The override point used by the Win handler, so subclasses can change how a win is shown
        /// without changing the handler.
        /// </summary>
        protected virtual void SetWin(long count, long winAmount) {
            _footer.SetWin(count, winAmount);
        }

        public void Handle(SlotEvents.PopupIsOpened message) {
            _footer.ToBusySpin();
        }

        public void Handle(SlotEvents.PopupIsClosed message) {
            if (!SkipIdle) _footer.ToIdleSpin();
        }

        public void Handle(AutoSpinEvents.Start message) {
            _footer.SetAutoSpinMode(true);
            _footer.ToIdleStop();
            SkipIdle = false;
        }

        public void Handle(AutoSpinEvents.Resume message) {
            _footer.SetAutoSpinMode(true);
        }

        public virtual void Handle(AutoSpinEvents.End message) {
            _footer.SetAutoSpinMode(false);
            _footer.ToIdleSpin();
        }

        /// <summary>
        /// Restores free-spin mode after reconnect without waiting on any awaiter. It also shows
        /// the already accumulated free-spin winnings as the total win, and sets the multiplier
        /// from the message.
        /// </summary>
        public virtual void Handle(EventArgs.FreeSpins.Recovery message) {
            _footer.SetBalance(_gameSession.CurrentCoins);
            _footer.SetFreeSpinMode(true);
            _footer.SetUpgradeButtonFreeSpinMode(true);
            _footer.SetAdditionalFreeSpinsMode(true);
            _footer.SetTotalWin((long)message.FreeSpinsAmount);
            _footer.SetInitMultiplierCount(message.IncreasingFreeSpinMultiplier);
        }

        /// <summary>
        /// SkipIdle is raised before the await, so stops happening while the start animation runs
        /// do not idle the footer. If the machine's cancellation token was cancelled during the
        /// await, the footer is not touched, because it may already be unloaded.
        /// </summary>
        public virtual async void Handle(EventArgs.FreeSpins.Start message) {
            SkipIdle = true;
            await message.Awaiter.Task;
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested) return;
            SetFreeSpinMode(message);
        }

        /// <summary>
        /// The counter always starts with multiplier 1 here. UpdateCount later supplies the real
        /// increasing multiplier.
        /// </summary>
        private void SetFreeSpinMode(EventArgs.FreeSpins.Base message) {
            _footer.SetFreeSpinMode(true);
            _footer.SetAdditionalFreeSpinsMode(true);
            _footer.SetBalance(_gameSession.CurrentCoins);
            _footer.SetUpgradeButtonFreeSpinMode(true);
            _footer.SetFreeSpinsCounter(GetFreeSpinsStartCount(message), message.TotalFreeSpins, 1);
        }

        public void Handle(EventArgs.FreeSpins.Started message) {
            SetFreeSpinMode(message);
        }

        public virtual void Handle(EventArgs.FreeSpins.End message) {
            SetEndFreeSpinMode();
        }

        /// <summary>
        /// Shared by End and Ended, so whichever arrives first restores base-game mode. Running it
        /// twice only repeats the same state.
        /// </summary>
        private void SetEndFreeSpinMode() {
            _footer.SetFreeSpinMode(false);
            _footer.SetAdditionalFreeSpinsMode(false);
            _footer.ToIdleSpin();
            _footer.SetUpgradeButtonFreeSpinMode(false);
            SkipIdle = false;
        }

        public void Handle(EventArgs.FreeSpins.Ended message) {
            SetEndFreeSpinMode();
        }

        public virtual void Handle(EventArgs.FreeSpins.UpdateCount message) {
            _footer.SetFreeSpinMode(true);
            _footer.SetBalance(_gameSession.CurrentCoins);
            _footer.SetFreeSpinsCounter(message.CurrentFreeSpins, message.TotalFreeSpins,
                                       message.IncreasingFreeSpinMultiplier);
        }

        /// <summary>
        /// A new spin clears the previous win display before the button becomes busy.
        /// </summary>
        public virtual void Handle(ReelsEvents.Accelerate message) {
            _footer.ResetWin();
            _footer.ToBusySpin();
            _footer.OnReelsAccelerate();
        }

        public virtual void Handle(ReelsEvents.Decelerate message) {
            _footer.ToIdleStop();
            SkipIdle = false;
        }

        /// <summary>
        /// Either way the flag is cleared, so it applies to exactly one stop.
        /// </summary>
        public virtual void Handle(ReelsEvents.Stop message) {
            if (SkipIdle) _footer.ToBusySpin();
            else _footer.ToIdleSpin();
            SkipIdle = false;
        }

        public virtual void Handle(FooterEvents.StopPressed message) {
            _footer.ToBusyStop();
        }

        public void Handle(SlotEvents.OutOfCoinsPopup message) {
            _footer.SetAutoSpinMode(false);
            _footer.ToIdleSpin();
        }

        /// <summary>
        /// The message's FreeSpinsAmount is passed as the win amount, next to the win count.
        /// </summary>
        public virtual void Handle(SlotEvents.Win message) {
            SetWin(message.Count, (long)message.FreeSpinsAmount);
        }

        /// <summary>
        /// Changing lines also clears the shown win, unlike a bet change.
        /// </summary>
        public virtual void Handle(LinesChanged message) {
            _footer.ResetWin();
            _footer.SetLinesCount(message.Count);
            _footer.SetTotalBet(message.TotalBet);
        }

        public virtual void Handle(BetAndLinesChanged message) {
            _footer.SetLinesCount(message.LinesCount);
            _footer.SetTotalBet(message.TotalBet);
            _footer.SetBet(message.Bet);
        }

        public void Handle(BetChanged message) {
            _footer.SetBet(message.Count);
            _footer.SetTotalBet(message.TotalBet);
        }

        /// <summary>
        /// A start event without scatter info is ignored entirely, and scatter mode is not entered.
        /// </summary>
        public void Handle(SlotEvents.ScatterIsStarted message) {
            if (message.ScatterInfo == null) return;
            _footer.SetScatterInfo(message.ScatterInfo);
            _footer.SetScatterMode(true);
        }

        public void Handle(SlotEvents.ScatterIsFinished message) {
            ScatterFinished();
        }

        protected virtual void ScatterFinished() {
            if (!SkipIdle) _footer.ToIdleSpin();
        }

        public void Handle(SlotEvents.ScatterInResult message) {
            SkipIdle = true;
        }

        public void Handle(SlotEvents.FreeSpinInResult message) {
            SkipIdle = true;
        }

        public void Handle(SlotEvents.BonusInResult message) {
            SkipIdle = true;
        }

        public void Handle(FooterEvents.FooterModeEvent message) {
            _footer.SetFreeSpinMode(message.FreeSpin);
        }

        public virtual void Handle(SkipEvents.Enabled message) {
            _footer.ToSkip();
        }

        /// <summary>
        /// With no spin result, or one with zero free spins, the footer returns to idle spin. A
        /// pending free-spin round keeps it busy instead.
        /// </summary>
        public virtual void Handle(SkipEvents.Disabled message) {
            _footer.DisableSkip();

            if (_responseWrapper.SpinResult == null || _responseWrapper.SpinResult.freeSpins == 0)
                _footer.ToIdleSpin();
            else
                _footer.ToBusySpin();
        }

        public void Handle(SlotEvents.UpgradeButtonHideEvent message) {
            _footer.SetUpgradeButtonVisibility(false);
        }

        public void Handle(FooterEvents.ShowChestTooltip message) {
            _footer.ShowChestButtonToolTip();
        }

        /// <summary>
        /// The state machine is told to spin directly, without changing the footer state first.
        /// </summary>
        public void Handle(FooterEvents.DoForceSpin message)
        {
            GameStateMachine.DoSpin();
        }
    }
}
