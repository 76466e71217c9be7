/*
 * Computes each jackpot as prize pool plus bet times a total-bet multiplier, both read from the
 * spin response's progressive states. Each counting line then animates from the item's PrevValue
 * to its CurValue. UpdateJackpots writes those two values and StartJackpotsAnimations consumes
 * them. Initialize seeds the values from the start-game response and places the counters with no
 * animation. Bet changes, bonus end, progressive-bonus completion and free-spins end recompute and
 * replay the counters. Run, the per-spin runner, plays the bonus blink, slides the panel during
 * free spins, or otherwise refreshes the states with counting limited per spin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Ext.Utils;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Monosyne.Events;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Core.EventArgs.FreeSpins;
using Slots.Common.Utils;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot125.Jackpot
{
    internal class Slot125JackpotComponent : Slot125BaseJackpotComponent, IRunnerComponent,
                                                IListener<BetChanged>,
                                                IListener<StartFreeSpinsClose>, 
                                                IListener<Core.EventArgs.FreeSpins.Recovery>,
                                                IListener<BonusFinished>,
                                                IListener<ProgressiveBonusCompleted>
    {
        private const string DefaultFreeSpinsStateId = "default_fs";
        private const string FreeSpinsSlideUpAnimationId = "fs_slide_up";
        private const string FreeSpinsSlideDownAnimationId = "fs_slide_down";
        private const string ShowBonusFreeSpinsAnimationId = "show_fs";
        private const string ShowBonusRegularAnimationId = "show_regular";

        protected virtual string JackpotCheckpointName => "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE";

        public Slot125JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig) : base(jackpotProgressiveIds, slotConfig)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            var spinResult = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            ParseProgressiveStates(spinResult, true);

            UpdateJackpots(false);
            InitializeJackpotAnimation();
        }

        /// <summary>
        /// Ignored when the total is unchanged; a lower bet snaps the counters, while a higher one
        /// counts up. LastTotalBet starts at 0 unless a subclass sets it.
        /// </summary>
        public virtual void Handle(BetChanged message)
        {
            if (LastTotalBet != message.TotalBet)
            {
                UpdateJackpots(false);
                StartJackpotsAnimations(message.TotalBet < LastTotalBet);
                LastTotalBet = message.TotalBet;
            }
        }

        /// <summary>
        /// Both free-spin start and free-spin recovery enter panel free-spin mode with the
        /// remaining spin count.
        /// </summary>
        public void Handle(StartFreeSpinsClose e)
        {
            OnFreeSpinsStarted(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count);
        }

        public void Handle(Core.EventArgs.FreeSpins.Recovery e)
        {
            OnFreeSpinsStarted(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count);
        }
        
        public virtual void Handle(BonusFinished e)
        {
            // Snaps the counters while free spins remain and counts them otherwise.
            StartJackpotsAnimations(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count > 0);
        }

        public virtual void Handle(ProgressiveBonusCompleted message)
        {
            // A null start-game payload is ignored; otherwise its last spin result is converted to
            // the internal response and parsed.
            var lastSpinResult = message.StartGame;
            if(lastSpinResult == null)
            {
                return;
            }
            
            var spinResult = SpinResponseProvider.ToInternalSpinResponse(lastSpinResult.lastSpinResult);
            ParseProgressiveStates(spinResult);

            UpdateJackpots(false);
        }

        protected override void OnFreeSpinsEnded(Event e)
        {
            // Restores the panel's "default" animation and marks it visible before recomputing and
            // counting.
            JpPanelActionActivator.Action = JackpotHolder.GetAnimation("default");
            JpPanelActionActivator.Start();

            IsJackpotPanelVisible = true;

            UpdateJackpots(false);
            StartJackpotsAnimations();
        }

        protected virtual void ParseProgressiveStates(SpinResponse spinResult, bool onStart = false)
        {
            // Nothing changes when the response is null or its progressive states are not a
            // List<ProgressiveState>.
            if(!(spinResult?.ProgressiveStates is List<ProgressiveState> states))
            {
                return;
            }
            
            for (var i = 0; i < JackpotItems.Length; i++)
            {
                var curJackpotItem = JackpotItems[i];

                // Items with no matching state keep their old pool and multiplier; the multiplier
                // is only replaced when checkpoints exist.
                var currentState = states.FirstOrDefault(x => x.id == curJackpotItem.ProgressiveId);
                if (currentState != null)
                {
                    curJackpotItem.PrizePool = currentState.coinsPrizePool;

                    if (!currentState.checkpoints.IsNullOrEmpty())
                    {
                        curJackpotItem.Multiplier = GetMultiplier(currentState);
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to 1, and the last matching checkpoint wins: matching checkpoints valued 2 then
        /// 5 give 5.
        /// </summary>
        protected virtual double GetMultiplier(ProgressiveState state)
        {
            double multiplier = 1;

            foreach (var checkpoint in state.checkpoints)
            {
                if (checkpoint.winType == JackpotCheckpointName)
                {
                    multiplier = checkpoint.ValueAsDouble();
                }
            }
            
            return multiplier;
        }

        protected virtual void UpdateJackpots(bool onSpin)
        {
            // Ends the running counter animation before the values it reads are changed.
            ActionActivator.End();

            var jackpotCountingDelta = JackpotConfig.JackpotCountingDelta;

            for (var i = 0; i < JackpotItems.Length; i++)
            {
                var curJackpotItem = JackpotItems[i];

                var multiplier = curJackpotItem.Multiplier;
                var prizePool = curJackpotItem.PrizePool;
                var curJackpotValue = GetJackpotValue(i, prizePool, multiplier);

                curJackpotItem.CurValue = curJackpotValue;

                if (onSpin)
                {
                    // On a spin, PrevValue is kept so counting resumes from the shown value, but
                    // the gap is capped at the delta: with delta 100, prev 1000 and cur 1500, prev
                    // becomes 1400.
                    if(curJackpotItem.CurValue - curJackpotItem.PrevValue > jackpotCountingDelta)
                    {
                        curJackpotItem.PrevValue = curJackpotItem.CurValue - jackpotCountingDelta;
                    }
                    continue;
                }

                // Otherwise counting starts at most delta below the target, or from half a small
                // value: with delta 100, cur 1000 gives prev 900, and cur 40 gives prev 20.
                var ticks = curJackpotItem.CurValue > jackpotCountingDelta ? jackpotCountingDelta : curJackpotItem.CurValue / 2;
                curJackpotItem.PrevValue = curJackpotItem.CurValue - ticks;
            }
        }

        protected virtual double GetJackpotValue(int jackpotIndex, double prizePool, double totalBetMultiplier)
        {
            // Example: pool 5000, bet 200 and multiplier 10 give 7000.
            return prizePool + GetBet() * totalBetMultiplier;
        }

        protected virtual double GetBet()
        {
            return MachineEnvironment.BetManager.TotalFeatureValue;
        }

        protected virtual void OnFreeSpinsStarted(int count)
        {
            // Syncing PrevValue to CurValue means nothing counts; the panel resets to "default"
            // and then enters the free-spins state.
            JackpotItems.ForEach(x => x.PrevValue = x.CurValue);

            InitialFreeSpinsCount = count;

            JackpotHolder.PostStateMachineEvent("default");
            JackpotHolder.PostStateMachineEvent(DefaultFreeSpinsStateId);

            StartJackpotsAnimations(true);
        }

        private void InitializeJackpotAnimation()
        {
            // Places every counting line directly at its current value, without an animation.
            JackpotItems.ForEach(x => x.CountingLine.Initialize(x.CurValue));
        }

        protected virtual void StartJackpotsAnimations(bool doNotCount = false)
        {
            var list = new List<AbstractIntervalAction>();

            for (int i = 0; i < JackpotItems.Length; ++i)
            {
                var item = JackpotItems[i];
                var from = item.PrevValue;
                var to = item.CurValue;

                AbstractIntervalAction action;
                // Snap mode: one shift straight to CurValue per jackpot, with PrevValue synced
                // first.
                if (doNotCount)
                {
                    item.PrevValue = item.CurValue;
                    action = GetJackpotShiftAction(item.CountingLine, i, to, doNotCount);
                    list.Add(action);
                }
                else
                {
                    // Counting mode shows each integer from from to to: 900 to 1000 gives 101
                    // repeats. The lazy action is rebuilt on each repeat with the current from,
                    // and Done records it as PrevValue before incrementing.
                    var ticks = (int) (to - from) + 1;
                    var multipleFactoredLazyAction = new MultipleFactoredLazyAction(() => GetJackpotShiftAction(item.CountingLine, i, from, doNotCount));
                    multipleFactoredLazyAction.Done += () => item.PrevValue = from++;
                    var repeatInterval = new RepeatInterval(multipleFactoredLazyAction, ticks);
                    list.Add(repeatInterval);
                }
            }

            // All jackpots animate in parallel; the action is assigned but not started once
            // cancellation has been requested.
            ActionActivator.End();
            ActionActivator.Action = new ParallelInterval(list);

            if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                ActionActivator.Start();
            }
        }

        protected virtual AbstractIntervalAction GetJackpotShiftAction(LineCells countingLine, int jackpotIndex, double prize, bool doNotCount)
        {
            return countingLine.GetShiftAction(prize);
        }

        protected override void OnJackpotPanelButtonClicked()
        {
            // Clicks are ignored while a slide is running; a visible panel slides up and a hidden
            // one slides down, and the flag flips.
            if (JpPanelActionActivator.Started)
            {
                return;
            }

            JpPanelActionActivator.Action = JackpotHolder.GetAnimation(IsJackpotPanelVisible
                                                                           ? FreeSpinsSlideUpAnimationId
                                                                           : FreeSpinsSlideDownAnimationId);
            JpPanelActionActivator.Start();
            IsJackpotPanelVisible = !IsJackpotPanelVisible;
        }

        /// <summary>
        /// Bonus and scatter results snap the counters instead of counting.
        /// </summary>
        protected virtual bool IsNeedToStopCounters(SpinResponse current) => current.IsBonus || current.IsScatter;

        /// <summary>
        /// On a bonus, the awaiter holds a reference until the blink animation's Done fires once.
        /// During free spins, Run shows a hidden panel at the bonus and hides it once one spin has
        /// been used: initial 10 and now 9 hides it. Jackpot values are then left untouched until
        /// free spins end.
        /// </summary>
        public virtual void Run(Awaiter<bool> awaiter)
        {
            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            var isFreeSpinActive = FreeSpinDetector.IsActive(null, current, previous);
                
            if (current.IsBonus && BonusBlink != null)
            {
                awaiter.AddRef();

                if (isFreeSpinActive)
                {
                    if(!IsJackpotPanelVisible)
                    {
                        OnJackpotPanelButtonClicked();
                    }

                    InitialFreeSpinsCount = current.FreeSpins.Count;
                }

                var action = BonusBlink.GetAnimation(isFreeSpinActive ? ShowBonusFreeSpinsAnimationId : ShowBonusRegularAnimationId);
                EventUtils.SubscribeFireOnceEvent(a => action.Done += a, a => action.Done -= a, awaiter.Release);
                BlinkActionActivator.Action = action;
                BlinkActionActivator.Start();
            }

            if (isFreeSpinActive)
            {
                if(InitialFreeSpinsCount - current.FreeSpins.Count == 1)
                {
                    InitialFreeSpinsCount = 0;

                    if(IsJackpotPanelVisible)
                    {
                        OnJackpotPanelButtonClicked();
                    }
                }

                return;
            }

            ParseProgressiveStates(current);

            UpdateJackpots(true);
            StartJackpotsAnimations(IsNeedToStopCounters(current));
        }
    }
}
