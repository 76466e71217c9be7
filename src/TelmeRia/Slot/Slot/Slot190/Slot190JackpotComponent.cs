/*
 * Tracks the progressive jackpot panel values and animates their counters. Initialize pairs each
 * item with its win-animation node, reads the start-game progressive states with isInit so that no
 * item counts as won, and seeds each counter. Every spin, Run parses the response, sets each value
 * to prize pool plus total bet times multiplier, and counts the display up from the previous value
 * to the new one. A bet change recomputes the values without counting. A JackpotWin message plays
 * the item's win animation, returns its value through the awaiter and, for the grand jackpot,
 * resets that item to its bet-based value.
 */
namespace TelmeRia.Slot.Slot.Slot190
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame.GameStateMachine.States;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.Components.LockItLink.Events;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LockItLink;
    using TelmeRia.Slot.Components.LockItLink.Rect;
    using TelmeRia.Slot.Events.BetEvents;
    using TelmeRia.Slot.Slot.Slot137.Jackpot;
    using TelmeRia.Slot.Slot.Slot190.Events;
    using TelmeRia.Slot.SlotCommon.Slot125.Config;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Monosyne.Ext.Actions;
    using Monosyne.Ext.Utils;
    using Monosyne.Scene.V3;
    using Newtonsoft.Json;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.ShiftedCounter;
    using Slots.Common.Utils;

    internal class Slot190JackpotComponent : Slot137BaseJackpotComponent, IRunnerComponent,
        IListener<BetChanged>,
        IListener<Slot190Events.JackpotWin>
    {
        /// <summary>
        /// Index of the grand jackpot in JackpotItems, also compared with the JackpotId of incoming
        /// win messages.
        /// </summary>
        private const int GrandJackpotId = 3;

        public Slot190JackpotComponent(IJackpotConfig jackpotConfig)
            : base(jackpotConfig)
        {
        }

        protected override string JackpotNamePattern => "jackpot_{0}";

        private Slot137JackpotPanelItem GrandJackpotItem => this.JackpotItems[GrandJackpotId];

        /// <summary>
        /// Counting up is allowed only on a plain spin with no respins left, no free spins and no
        /// STACKED_ICONS feature; otherwise the counters jump straight to their values.
        /// </summary>
        private bool IsJackpotsCountingAllowed => this.CurrentResponse.ReSpinCount == 0
            && this.CurrentResponse.FreeSpins.Count == 0
            && !this.CurrentResponse.IsFeatureExists("STACKED_ICONS");

        public override void Initialize()
        {
            base.Initialize();
            // Nodes are matched to items by position, so the order in which the nodes are found
            // decides which item gets which animation, and there must be at least as many items as
            // nodes.
            var jackpotSceneNodes = this.JackpotHolder.FindAllByPattern(this.JackpotNamePattern).Cast<ControlNode>().ToList();
            for (var i = 0; i < jackpotSceneNodes.Count; i++)
            {
                this.JackpotItems[i].WinAnimations.Add(jackpotSceneNodes[i]);
            }

            this.ParseProgressiveStates(this.MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse, isInit: true);

            // With counting off, each PrevValue is placed just below CurValue, so the counter
            // starts close to its target.
            this.UpdateJackpots(isCountAllowed: false);
            this.InitializeJackpotAnimation();
            // Re-enables counting for the grand item; while DoNotCount is set,
            // StartJackpotsAnimations makes that item jump instead of count.
            this.GrandJackpotItem.DoNotCount = false;
        }

        private void InitializeJackpotAnimation()
        {
            this.JackpotItems.ForEach(x =>
            {
                x.CountingLine.Initialize(x.CurValue);
            });
        }

        /// <summary>
        /// Example: prize pool 500, total bet 10 and multiplier 50 give CurValue 1000. With
        /// counting off, or right after a win, delta is the smaller of JackpotCountingDelta and
        /// CurValue/2, so a delta of 100 gives PrevValue 900, and a CurValue of 60 gives PrevValue
        /// 30. With counting on, PrevValue is kept but clamped so that the gap is at most the
        /// delta.
        /// </summary>
        private void UpdateJackpots(bool isCountAllowed)
        {
            var jackpotShiftMaxValue = this.JackpotConfig.JackpotCountingDelta;
            for (var i = 0; i < this.JackpotItems.Count; i++)
            {
                var item = this.JackpotItems[i];
                var totalBet = this.MachineEnvironment.BetManager.TotalFeatureValue;
                double mutiplier = item.Multiplier;
                // When counting is allowed, a won item drops its prize pool and shows only the
                // bet-based part.
                double newValue = (isCountAllowed && item.IsWin ? 0 : item.PrizePool)
                    + (totalBet * mutiplier);
                item.CurValue = newValue;

                if (isCountAllowed && !item.IsAfterWin)
                {
                    if (item.CurValue - item.PrevValue > jackpotShiftMaxValue)
                    {
                        item.PrevValue = item.CurValue - jackpotShiftMaxValue;
                    }

                    continue;
                }

                double delta = item.CurValue > jackpotShiftMaxValue ? jackpotShiftMaxValue : item.CurValue / 2;
                item.PrevValue = item.CurValue - delta;
            }
        }

        /// <summary>
        /// For each state, IsAfterWin keeps last spin's IsWin before the flag is cleared. Any
        /// checkpoints list marks a win, except during initialization.
        /// </summary>
        private void ParseProgressiveStates(SpinResponse spinResult, bool isInit = false)
        {
            if (spinResult == null)
            {
                return;
            }

            // Also returns on null, since the type test fails for null.
            if (!(spinResult.ProgressiveStates is List<ProgressiveState>))
            {
                return;
            }

            foreach (var jackpotState in spinResult.ProgressiveStates)
            {
                int jackpotId = jackpotState.id;

                // Ids outside the item list are skipped.
                if (jackpotId < 0 || jackpotId >= this.JackpotItems.Count)
                {
                    continue;
                }

                var item = this.JackpotItems[jackpotId];
                item.IsAfterWin = item.IsWin;
                item.IsWin = false;
                item.PrizePool = jackpotState.coinsPrizePool;
                if (jackpotState.checkpoints == null)
                {
                    continue;
                }

                item.IsWin = !isInit;

                double prizePoolValue = 0;
                double mutiplier = 1;
                // Multiplier defaults to 1 and prize pool to 0. A later checkpoint of the same
                // type overrides an earlier one.
                for (var iState = 0; iState < jackpotState.checkpoints.Count; ++iState)
                {
                    switch (jackpotState.checkpoints[iState].winType)
                    {
                        case "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE":
                            mutiplier = jackpotState.checkpoints[iState].ValueAsDouble();
                            break;
                        case "COLLECT_COINS_PRIZE_POOL":
                            prizePoolValue = jackpotState.checkpoints[iState].ValueAsDouble();
                            break;
                    }
                }

                item.Multiplier = mutiplier;
                // Example: total bet 20, multiplier 25 and pool 300.4 give 800.4, stored as 800.
                item.WinAmount = (long)Math.Round((spinResult.GetTotalBet() * mutiplier) + prizePoolValue);
            }
        }

        public void Handle(BetChanged message)
        {
            // If total bet did not change, then no need to update jackpots
            if (this.LastTotalBet == message.TotalBet)
            {
                return;
            }

            this.UpdateJackpots(isCountAllowed: false);
            // A lower bet makes the counters jump down, while a higher bet counts them up.
            this.StartJackpotsAnimations(doNotCount: message.TotalBet < this.LastTotalBet);
            // Saved only after the comparison above, so that the check uses the old bet.
            this.LastTotalBet = message.TotalBet;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            this.ParseProgressiveStates(this.CurrentResponse, isInit: false);
            this.UpdateJackpots(isCountAllowed: this.IsJackpotsCountingAllowed);
            this.StartJackpotsAnimations(doNotCount: !this.IsJackpotsCountingAllowed);
        }

        private void StartJackpotsAnimations(bool doNotCount = false)
        {
            var actions = new List<AbstractIntervalAction>();
            for (var i = 0; i < this.JackpotItems.Count; i++)
            {
                var item = this.JackpotItems[i];
                var from = item.PrevValue;
                var to = item.CurValue;
                // The start value is clamped to the target, so a counter never counts downward.
                if (to < from)
                {
                    from = to;
                }

                // Jumping items get PrevValue set to their target, so the next count starts from
                // the value shown.
                if (doNotCount || item.DoNotCount)
                {
                    item.PrevValue = item.CurValue;
                    var act = item.CountingLine.GetShiftAction(to);
                    actions.Add(act);
                    continue;
                }

                // Example: counting from 900 to 1000 makes 101 repeats. Each repeat builds a shift
                // to the captured from, and Done stores it as PrevValue and then increments it, so
                // the last step shows 1000. A fractional gap is truncated.
                var times = (int)(to - from) + 1;
                var inner = new MultipleFactoredLazyAction(() => { return item.CountingLine.GetShiftAction(from); });
                inner.Done += () => { item.PrevValue = from++; };
                var repeat = new RepeatInterval(actions: inner, repeatTimes: times);

                actions.Add(repeat);
            }

            // Stops any running animation before the new parallel action replaces it.
            this.ActionActivator.End();
            this.ActionActivator.Action = new ParallelInterval(actions);
            // When cancellation has been requested, the action is assigned but not started.
            if (!this.MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                this.ActionActivator.Start();
            }
        }

        protected override CellPropsProvider GetCellPropsProvider()
        {
            return new CellPropsProvider().WithDefaultKerning(1);
        }

        protected override LineCells GetCountingLine(CellPropsProvider cellPropsProvider, BitmapTextNode sample, ContainerNode holder)
        {
            var cells = this.GetCountingLineTextFields(sample, holder);
            // Cells are centered within the holder and shift over the configured
            // JackpotShiftDuration.
            return new HolderCenteringLineCells(holder.BoundingRect.Size(), sample.BoundingRect.Size(), this.JackpotConfig.JackpotShiftDuration, cells, cellPropsProvider);
        }

        public void Handle(Slot190Events.JackpotWin message)
        {
            // The extra reference keeps the awaiter pending until the win animation's Done fires;
            // the fire-once subscription then unsubscribes.
            message.Awaiter.AddRef();
            var item = this.JackpotItems[message.JackpotId];
            var jackpotWinAnimationComponent = item.WinAnimations[0];
            // The action is fetched before the event is posted, so the Done handler is attached to
            // the animation that will run.
            var winAction = jackpotWinAnimationComponent.GetActions()["anim"];
            jackpotWinAnimationComponent.PostStateMachineEvent("anim");
            EventUtils.SubscribeFireOnceEvent(
                (action) => { winAction.Done += action; },
                (action) => { winAction.Done -= action; },
                () =>
                {
                    // The result is the displayed counter value, rounded to a long.
                    message.Awaiter.Result = Convert.ToInt64(item.CurValue);
                    message.Awaiter.Release();
                    if (message.JackpotId != GrandJackpotId)
                    {
                        return;
                    }

                    // The grand jackpot resets to total bet times multiplier, truncated, with no
                    // prize pool. PrevValue equals CurValue, so nothing counts; the shift replaces
                    // any running animation.
                    var grandJackpotFinalValue = Math.Truncate(this.CurrentResponse.GetTotalBet() * this.GrandJackpotItem.Multiplier);
                    this.GrandJackpotItem.WinAmount = Convert.ToInt64(grandJackpotFinalValue);
                    this.GrandJackpotItem.PrevValue = grandJackpotFinalValue;
                    this.GrandJackpotItem.CurValue = grandJackpotFinalValue;
                    this.GrandJackpotItem.PrizePool = 0;

                    this.ActionActivator.End();
                    this.ActionActivator.Action = this.GrandJackpotItem.CountingLine.GetShiftAction(grandJackpotFinalValue);
                    this.ActionActivator.Start();
                });
        }
    }
}
