/*
 * Keeps the jackpot panel values, their counting animations and the mega lock in step with bets,
 * spin results and feature states. Initialize reads the start-game response to set the
 * denomination bet, the static multipliers and the progressive pools, then seeds each counting
 * line. After that, bet changes, game start, free-spin start and end, and bonus end recompute
 * values through UpdateJackpots and replay them through StartJackpotsAnimations. Run, the runner
 * step, reads the Stop state's current and previous responses, updates and animates the values,
 * and opens a popup for the first won jackpot while holding the awaiter. UpdateJackpots must
 * follow ParseProgressiveStates, because it reads the win flags and pools that parsing sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.Jackpot;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.BlockingAction;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot137.Jackpot
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class Slot137JackpotComponent :
        Slot137BaseJackpotComponent,
        IRunnerComponent,
        IListener<BetChanged>,
        IListener<StartFreeSpinsClose>,
        IListener<SlotEvents.BonusFinished>
    {
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IStageHolder _stageHolder;
        private readonly IDenominationHelper _denominationHelper;

        /// <summary>
        /// Plays the lock animations on _megaLock apart from the base ActionActivator, so lock and
        /// counting animations can be restarted and paused independently.
        /// </summary>
        private ActionActivator _megaLockActionActivator;
        private ControlNode _megaLock;
        private SoundPlayerNode _unlockMegaJackpotSound;

        /// <summary>
        /// Holds the last applied lock state. UpdateMegaLock returns early when the newly computed
        /// state equals it, unless the call is forced.
        /// </summary>
        private bool _isMegaJackpotActive;
        /// <summary>
        /// Bet value at the start-game response's last denomination. Any bet at or above it unlocks
        /// the mega jackpot.
        /// </summary>
        private double _megaJackpotDenominationBet;
        /// <summary>
        /// Reset to UndefinedDenomination when free spins end, which makes GetMegaLockBet fall back
        /// to the current feature bet.
        /// </summary>
        private int _lastDenomination;
        /// <summary>
        /// Checkpoint win type whose value ParseProgressiveStates takes as an item's total-bet
        /// multiplier.
        /// </summary>
        protected virtual string JackpotCheckpointName => "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE";

        public Slot137JackpotComponent(
            IJackpotConfig jackpotConfig,
            IDenominationHelper denominationHelper,
            IMachineOpenPopupManager machineOpenPopupManager,
            IStageHolder stageHolder
        )
            : base(jackpotConfig)
        {
            _machineOpenPopupManager = machineOpenPopupManager;
            _stageHolder = stageHolder;
            if (denominationHelper != null)
            {
                _denominationHelper = denominationHelper;
                _lastDenomination = denominationHelper.UndefinedDenomination;
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();

            // These handlers are detached in reverse order in Unsubscribe.
            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;

            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();

            var spinResult = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            _megaLockActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);

            // Must run before UpdateMegaLock is first used, because IsMegaActive compares against
            // the bet it stores.
            CreateDenomination();

            _megaLock = JackpotHolder.FindById<ControlNode>("jackpot_locked");

            _unlockMegaJackpotSound =
                UtilsV3.GetSound(MachineEnvironment.SoundsScene.FindById<AbstractNode>("unlock_mega_jackpot"));

            // Static multipliers are set first. ParseProgressiveStates then overwrites Multiplier
            // on any item whose state has checkpoints. With isInit true, it never marks an item as
            // won.
            InitializeStaticJackpots();
            ParseProgressiveStates(spinResult, true);
            // Runs in non-spin mode, so each previous value lies at most the counting delta below
            // its current value. InitializeJackpotAnimation then starts each counting line at its
            // current value.
            UpdateJackpots(false);
            InitializeJackpotAnimation();
        }

        protected virtual void CreateDenomination()
        {
            // The bet comes from the bet manager at the response's last denomination.
            // _lastDenomination is obtained separately from the denomination helper.
            var lastDenomination = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetLastDenomination();
            _megaJackpotDenominationBet = MachineEnvironment.BetManager.GetBetValue(lastDenomination);

            _lastDenomination = _denominationHelper.GetLastDenomination(
                MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);
        }

        public override void Deinitialize()
        {
            _megaLockActionActivator?.Stop();
            base.Deinitialize();
        }

        private void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            // Forced, so the lock animation and sound play even when the state is unchanged, and
            // an active lock shows "show" rather than "unlocked".
            UpdateMegaLock(GetMegaLockBet(), true);

            // Restored free spins or respins make every counting line jump to its current value
            // without counting.
            if (current.FreeSpins.Count > 0)
            {
                OnFreeSpinsStarted();
            }

            if (current.ReSpinCount > 0)
            {
                OnReSpinsStarted();
            }
        }

        protected virtual double GetMegaLockBet()
        {
            // A defined, positive last denomination returns the stored denomination bet, which
            // IsMegaActive compares with itself, so the jackpot starts unlocked. Otherwise the
            // current feature bet decides.
            return _lastDenomination != _denominationHelper.UndefinedDenomination && _lastDenomination > 0
                ? _megaJackpotDenominationBet
                : MachineEnvironment.BetManager.FeatureValue;
        }

        public void Handle(BetChanged message)
        {
            // An unchanged total bet returns early, so repeated messages do not restart the
            // animations.
            if (LastTotalBet == message.TotalBet)
            {
                return;
            }

            UpdateJackpots(false);
            UpdateMegaLock(MachineEnvironment.BetManager.FeatureValue);
            // A lowered bet jumps straight to the new values, while a raised bet counts up.
            // LastTotalBet is updated only after this comparison.
            StartJackpotsAnimations(message.TotalBet < LastTotalBet);

            LastTotalBet = message.TotalBet;
        }

        public void Handle(StartFreeSpinsClose e)
        {
            OnFreeSpinsStarted();
        }

        public void Handle(SlotEvents.BonusFinished e)
        {
            // Values jump rather than count when free spins remain after the bonus.
            StartJackpotsAnimations(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count > 0);
        }

        protected virtual void UpdateMegaLock(double bet, bool forced = false)
        {
            var isMegaActive = IsMegaActive(bet);
            // An unchanged state returns early unless forced, so a running lock animation is not
            // restarted.
            if (!forced && Equals(isMegaActive, _isMegaJackpotActive))
            {
                return;
            }

            _isMegaJackpotActive = isMegaActive;
            if (isMegaActive)
            {
                // Stopping before playing restarts the unlock sound if it is already playing.
                _unlockMegaJackpotSound.Stop();
                _unlockMegaJackpotSound.Play();
            }

            _megaLockActionActivator.Stop();
            // Active and forced picks "show", active and not forced picks "unlocked", and inactive
            // picks "locked".
            _megaLockActionActivator.Action = _megaLock.GetAnimation(isMegaActive ? forced ? "show" : "unlocked" : "locked");
            _megaLockActionActivator.Start();
        }

        protected virtual bool IsMegaActive(double bet)
        {
            return bet >= _megaJackpotDenominationBet;
        }

        private void OnFreeSpinsEnded(Event e)
        {
            _lastDenomination = _denominationHelper.UndefinedDenomination;
            UpdateJackpots(false);
            StartJackpotsAnimations();
        }

        protected void ParseProgressiveStates(SpinResponse spinResult, bool isInit = false)
        {
            // A null response or a null state list leaves every item unchanged.
            var progressiveStates = spinResult?.ProgressiveStates;
            if (progressiveStates == null)
            {
                return;
            }

            for (var j = 0; j < progressiveStates.Count; j++)
            {
                var curData = progressiveStates[j];
                var id = curData.id;
                // Ids outside JackpotItems are skipped, because the state id is used directly as
                // the item index.
                if (id < 0 || id >= JackpotItems.Count)
                {
                    continue;
                }

                var item = JackpotItems[id];
                // The win from the previous parse moves to IsAfterWin. UpdateJackpots reads it on
                // a spin to reset the previous value rather than cap it.
                item.IsAfterWin = item.IsWin;
                item.IsWin = false;
                item.DoNotCount = false;
                item.PrizePool = curData.coinsPrizePool;
                // A state without checkpoints only refreshes the pool. A state with checkpoints
                // marks a win, except during init.
                if (curData.checkpoints == null)
                {
                    continue;
                }

                item.IsWin = !isInit;
                var prizePool = 0.0d;
                // Defaults when a matching checkpoint is absent: multiplier 1 and prize pool 0.
                var multiplier = 1d;
                foreach (var checkpoint in curData.checkpoints)
                {
                    if (checkpoint.winType == JackpotCheckpointName)
                    {
                        multiplier = checkpoint.ValueAsDouble();
                    }

                    if (checkpoint.winType == "COLLECT_COINS_PRIZE_POOL")
                    {
                        prizePool = checkpoint.ValueAsDouble();
                    }
                }

                item.Multiplier = multiplier;
                var totalBet = spinResult.GetTotalBet();
                // Example: a total bet of 2, a multiplier of 1000 and a checkpoint pool of 150.4
                // give round(2150.4) = 2150.
                item.WinAmount = (long) Math.Round(totalBet * multiplier + prizePool);
            }
        }

        protected virtual void InitializeStaticJackpots()
        {
            var payTable = MachineEnvironment.ResponseWrapper.GameResponse.payTable;
            // Items 0 to 2 take the pay-table prices of three fixed icon ids as their multipliers,
            // so JackpotItems needs at least three entries.
            JackpotItems[0].Multiplier = DenominationHelper.GetIconPrice(payTable, 23);
            JackpotItems[1].Multiplier = DenominationHelper.GetIconPrice(payTable, 24);
            JackpotItems[2].Multiplier = DenominationHelper.GetIconPrice(payTable, 25);
        }

        protected void UpdateJackpots(bool onSpin)
        {
            // Ends any running counting animation before the values it reads are rewritten.
            ActionActivator.End();
            var countingDelta = JackpotConfig.JackpotCountingDelta;
            for (var j = 0; j < JackpotItems.Count; j++)
            {
                var curItem = JackpotItems[j];
                // Items flagged DoNotCount use FeatureValue; the others use TotalFeatureValue.
                var bet = curItem.DoNotCount
                    ? MachineEnvironment.BetManager.FeatureValue
                    : MachineEnvironment.BetManager.TotalFeatureValue;
                var multiplier = curItem.Multiplier;
                // Outside a spin, a won item shows only bet times multiplier, without its pool.
                var rawValue = (!onSpin && curItem.IsWin ? 0.0D : curItem.PrizePool) + bet * multiplier;
                curItem.CurValue = rawValue;
                // Example with a counting delta of 100, on a spin for an item not won last time:
                // CurValue 1000 with PrevValue 700 moves PrevValue to 900, while PrevValue 950 is
                // kept. So at most 100 is counted.
                if (onSpin && !curItem.IsAfterWin)
                {
                    if (curItem.CurValue - curItem.PrevValue > countingDelta)
                    {
                        curItem.PrevValue = curItem.CurValue - countingDelta;
                    }
                }
                else
                {
                    // Otherwise PrevValue sits one delta below CurValue, or half of CurValue when
                    // CurValue is not above the delta. CurValue 500 gives 400, and CurValue 60
                    // gives 30.
                    var animationDelta = curItem.CurValue > countingDelta ? countingDelta : curItem.CurValue / 2;
                    curItem.PrevValue = curItem.CurValue - animationDelta;
                }
            }
        }

        private void OnFreeSpinsStarted()
        {
            // Syncing PrevValue and passing true makes every line jump to its value without
            // counting.
            JackpotItems.ForEach(x => x.PrevValue = x.CurValue);
            StartJackpotsAnimations(true);
        }

        private void OnReSpinsStarted()
        {
            JackpotItems.ForEach(x => x.PrevValue = x.CurValue);
            StartJackpotsAnimations(true);
        }

        private void InitializeJackpotAnimation()
        {
            JackpotItems.ForEach(x => x.CountingLine.Initialize(x.CurValue));
        }

        protected void StartJackpotsAnimations(bool doNotCount = false)
        {
            var actions = new List<AbstractIntervalAction>();
            for (var i = 0; i < JackpotItems.Count; ++i)
            {
                var item = JackpotItems[i];

                var from = item.PrevValue;
                var to = item.CurValue;
                if (doNotCount || item.DoNotCount)
                {
                    // Jumping items also get PrevValue synced, so a later count starts from the
                    // shown value.
                    item.PrevValue = item.CurValue;
                    var act = item.CountingLine.GetShiftAction(to);
                    actions.Add(act);
                }
                else
                {
                    // Counting repeats one shift per unit: from 400 to 500 gives 101 repetitions.
                    // After each one, PrevValue takes the captured from, and from then rises by
                    // one, so the factory shifts to successive values.
                    var count = (int) (to - from) + 1;
                    var action = new MultipleFactoredLazyAction(() => item.CountingLine.GetShiftAction(from));
                    // ReSharper disable once AccessToModifiedClosure
                    action.Done += () => item.PrevValue = from++;
                    var rep = new RepeatInterval(action, count);
                    actions.Add(rep);
                }
            }

            // All items run in parallel as one action. A cancelled machine token leaves the action
            // set up but not started.
            ActionActivator.End();
            ActionActivator.Action = new ParallelInterval(actions);
            if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                ActionActivator.Start();
            }
        }

        protected virtual Task ShowPopupAsync(long winAmount)
        {
            return _machineOpenPopupManager.OpenPopupAsync<
                InnerJackpotPopupController<InnerJackpotPopupWithSkipV3>, long, Unit>(
                winAmount,
                _stageHolder.CurrentStage.StageCancellationToken,
                BlockingActionCommandType.ShowJackpotLine
            );
        }

        public virtual async void Run(Awaiter<bool> awaiter)
        {
            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            // True when a respin sequence has just ended with no free spins or respins left. The
            // values are then updated in non-spin mode.
            var isEmptyResponse = current.FreeSpins.Count == 0 && current.ReSpinCount == 0 && previous.ReSpinCount > 0;

            ParseProgressiveStates(current);
            UpdateJackpots(!isEmptyResponse);
            // Values jump rather than count while free spins or respins are active.
            StartJackpotsAnimations(current.FreeSpins.Count > 0 || current.ReSpinCount > 0);

            // Only the first won item gets a popup, even if several are marked won.
            var item = JackpotItems.FirstOrDefault(x => x.IsWin);
            if (item == null)
            {
                // Without a jackpot, the Win event is sent only when respins have just ended, and
                // it carries just the spin's win.
                if (isEmptyResponse)
                {
                    MachineEnvironment.EventAggregator.SendMessage(
                        new SlotEvents.Win(current.WinAmount));
                }

                return;
            }

            // The awaiter reference is held across the popup, so the caller waits until the popup
            // closes or is cancelled.
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            // The reported win adds the jackpot amount to the spin's win.
            MachineEnvironment.EventAggregator.SendMessage(
                new SlotEvents.Win(item.WinAmount + current.WinAmount));

            // Cancellation of the popup is swallowed, so Release still runs.
            try
            {
                await ShowPopupAsync(item.WinAmount);
            }
            catch (TaskCanceledException)
            {
            }
            catch (OperationCanceledException)
            {
            }

            awaiter.Release();

            // PopupIsClosed is not sent while free spins remain.
            if (current.FreeSpins.Count == 0)
            {
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
        }

        protected override void OnActiveChanged(GameComponent pulser)
        {
            base.OnActiveChanged(pulser);

            if (_megaLockActionActivator != null)
            {
                // The lock animation pauses while the pulsing component is inactive. The null
                // check covers calls made before Initialize.
                _megaLockActionActivator.Pause = !pulser.Active;
            }
        }
    }
}
