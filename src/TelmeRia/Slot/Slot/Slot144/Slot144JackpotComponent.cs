/*
 * Keeps a row of jackpot text panels in step with the server's progressive states and the current
 * bet, and rolls the shown amounts up with interpolation actions. Initialize finds each panel's
 * text and waits for the init-game state, where the restored response is parsed once. On each spin
 * stop, Run parses the response, derives new values and animates them; if an item won, it holds
 * the spin flow, waits, then reports the combined win. All methods share the _jackpotItems array:
 * ParseProgressiveStates sets win flags and prize data, UpdateJackpots derives CurValue and
 * PrevValue from them, and StartJackpotsAnimations counts each panel from PrevValue to CurValue.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Slot.Slot144
{
    internal class Slot144JackpotComponent : ListenerSlotComponent, IRunnerComponent,
                                             Slots.Common.IListener<BetChanged>,
                                             Slots.Common.IListener<Start>,
                                             Slots.Common.IListener<End>
    {
        /// <summary>
        /// Used only in OnGameStart to choose between free-spins handling and a plain display when
        /// a game is restored.
        /// </summary>
        protected readonly FreeSpinsActivityEngineDetector FreeSpinsDetector = new FreeSpinsActivityEngineDetector();

        /// <summary>
        /// Duration of a counting animation in milliseconds; Run also uses it to lengthen a
        /// winner's counter and in its wait before resuming.
        /// </summary>
        private const int CountingTime = 2000;

        private const int JackpotCountingTime = CountingTime;
        /// <summary>
        /// A spin gain smaller than this is shown at once instead of counted.
        /// </summary>
        private const double DoNotCountUntil = 100.0;

        /// <summary>
        /// Largest amount a counter rolls through; bigger gains start counting this far below the
        /// target.
        /// </summary>
        private const double CountingDelta = 1000.0;

        /// <summary>
        /// One item per panel, indexed by progressive id; created in the constructor so Initialize
        /// only has to attach text components.
        /// </summary>
        private readonly JackpotPanelItem[] _jackpotItems;
        private readonly int _jackpotItemsCount;

        /// <summary>
        /// Holder for Progressive Panel
        /// </summary>
        protected GameComponent JackpotHolder;

        /// <summary>
        /// Activator for Progressive components
        /// </summary>
        protected ActionActivator ActionActivator;

        /// <summary>
        /// Starts at 0, so the first nonzero BetChanged always refreshes the panels.
        /// </summary>
        private long _lastTotalBet;

        public Slot144JackpotComponent(int jackpotItemsCount)
        {
            _jackpotItemsCount = jackpotItemsCount;
            _jackpotItems = Enumerable.Range(0, _jackpotItemsCount)
                                      .Select(x => new JackpotPanelItem()).ToArray();
        }

        public override void Initialize()
        {
            // StartJackpotsAnimations stops and replaces this activator's action on every call, so
            // only one animation group runs at a time.
            ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, null);

            JackpotHolder = MachineEnvironment.SlotScene.FindById("jackpot");

            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                // Expects scene children "jackpot_0", "jackpot_1" and so on, each holding a
                // "JP_txt" text node.
                var panelCurrent = string.Format("jackpot_{0}", i);
                _jackpotItems[i].TextComponent = JackpotHolder.FindById(panelCurrent).FindById("JP_txt");
            }

            // Removed again in OnGameStart, so the restored response is parsed only once.
            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
        }

        protected void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;

            // With isInit true, items that have checkpoints keep IsWin false, so a restored game
            // does not show a jackpot win.
            ParseProgressiveStates(current, true);
            UpdateJackpots(false);

            if (FreeSpinsDetector.IsActive(current.ViewReels, current, previous))
            {
                ProcessStartFreeSpins(true);
            }
            else
            {
                StartJackpotsAnimations(true);
            }
        }

        /// <summary>
        /// Reacts only to a real change of total bet; the new values are written at once without
        /// counting.
        /// </summary>
        public virtual void Handle(BetChanged message)
        {
            if (_lastTotalBet != message.TotalBet)
            {
                UpdateJackpots(false);
                StartJackpotsAnimations(true);
                _lastTotalBet = message.TotalBet;
            }
        }

        /// <summary>
        /// At free-spins start PrevValue is set to CurValue, so the counters do not visibly move
        /// while the holder is dimmed.
        /// </summary>
        public void Handle(Start e)
        {
            ProcessStartFreeSpins(false);
        }

        public virtual void Handle(End e)
        {
            // The "on" event runs in the same parallel group as the counters, not after them.
            StartJackpotsAnimations(false, new FuncIntervalAction(() =>
            {
                JackpotHolder.PostStateMachineEvent("on");
            }, true));
        }

        /// <summary>
        /// Moves every item's IsWin into IsAfterWin before anything else, even when the response or
        /// its states are null. Ids outside 0 to count-1 are ignored, and items without checkpoints
        /// keep their previous Multiplier. Checkpoints of unknown win types leave the defaults:
        /// multiplier 1 and nothing collected.
        /// </summary>
        private void ParseProgressiveStates(SpinResponse spinResult, bool isInit = false)
        {
            foreach (var jackpotItem in _jackpotItems)
            {
                jackpotItem.IsAfterWin = jackpotItem.IsWin;
                jackpotItem.IsWin = false;
            }

            if (spinResult == null) return;

            var states = spinResult.ProgressiveStates;
            if (states == null) return;

            for (int i = 0; i < states.Count; i++)
            {
                var state = states[i];

                var id = state.id;
                if (id >= 0 && id < _jackpotItemsCount)
                {
                    var item = _jackpotItems[id];

                    item.PrizePool = state.coinsPrizePool;

                    if (state.checkpoints != null)
                    {
                        item.IsWin = !isInit;

                        double collected = 0.0;
                        double multiplier = 1.0;

                        for (int j = 0; j < state.checkpoints.Count; j++)
                        {
                            switch (state.checkpoints[j].winType)
                            {
                                case "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE":
                                    multiplier = state.checkpoints[j].ValueAsDouble();
                                    break;

                                case "COLLECT_COINS_PRIZE_POOL":
                                    collected = state.checkpoints[j].ValueAsDouble();
                                    break;
                            }
                        }

                        item.Multiplier = multiplier;
                        // Example: total bet 50, multiplier 20, collected 1234.6 gives 1000 +
                        // 1234.6 = 2234.6, rounded to 2235.
                        item.WinAmount = (long)Math.Round(spinResult.GetTotalBet()
                                                                            * multiplier
                                                                            + collected);
                    }
                }
            }
        }

        /// <summary>
        /// Update values for jackpots.
        /// </summary>
        /// <param name="onSpin">Flag that shows if we need to handle it as update on spin.</param>
        private void UpdateJackpots(bool onSpin)
        {
            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                var progressiveItem = _jackpotItems[i];

                var totalBet = MachineEnvironment.BetManager.TotalFeatureValue;
                var multiplier = progressiveItem.Multiplier;
                // Example: PrizePool 5000, bet 100, multiplier 10 gives 6000; outside a spin
                // update a won item drops its pool and shows only 100 * 10 = 1000.
                var curValue = (!onSpin && progressiveItem.IsWin ? 0.0 : progressiveItem.PrizePool)
                               + totalBet * multiplier;

                progressiveItem.CurValue = curValue;

                // PrevValue holds the last shown value, so a spin update counts on from there: a
                // gain under 100 snaps, and a gain over 1000 is cut to the last 1000, e.g. Prev
                // 4000, Cur 6000 gives Prev 5000.
                if (onSpin && !progressiveItem.IsAfterWin)
                {
                    var windStart = progressiveItem.CurValue - progressiveItem.PrevValue;
                    if (windStart < DoNotCountUntil)
                    {
                        progressiveItem.PrevValue = progressiveItem.CurValue;
                    }
                    else if (windStart > CountingDelta)
                    {
                        progressiveItem.PrevValue = progressiveItem.CurValue - CountingDelta;
                    }
                }
                else
                {
                    // Counts through at most 1000, or half the value when smaller: Cur 6000 starts
                    // at 5000, Cur 600 starts at 300.
                    var coundFrom = progressiveItem.CurValue > CountingDelta ? CountingDelta
                                                                             : progressiveItem.CurValue / 2.0;
                    progressiveItem.PrevValue = progressiveItem.CurValue - coundFrom;
                }
            }
        }

        /// <summary>
        /// Processing start of the FreeSpins.
        /// </summary>
        protected void OnFreeSpinsStart()
        {
            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                _jackpotItems[i].PrevValue = _jackpotItems[i].CurValue;
            }
        }

        /// <summary>
        /// With doNotCount each panel gets CurValue at once and CountingAnimation is cleared;
        /// otherwise each gets a linear count from PrevValue to CurValue. The optional action joins
        /// the same parallel group, and the activator is stopped even when nothing new starts.
        /// </summary>
        protected void StartJackpotsAnimations(bool doNotCount = false,
                                               AbstractIntervalAction action = null)
        {
            List<AbstractIntervalAction> actions = null;

            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                // A lambda that captured i itself would see the loop variable's final value, not
                // this item's index.
                var closureI = i;

                Action<double> updateText = x =>
                {
                    // Writing each step back to PrevValue lets an interrupted count restart from
                    // the value last shown.
                    _jackpotItems[closureI].PrevValue = x;

                    _jackpotItems[closureI].TextComponent
                                           .GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
                };

                if (doNotCount)
                {
                    updateText(_jackpotItems[i].CurValue);
                    _jackpotItems[i].CountingAnimation = null;
                }
                else
                {
                    var countingJackpot = new InterpolateIntervalAction<double>().WithParameters(
                        JackpotCountingTime,
                        _jackpotItems[i].PrevValue,
                        _jackpotItems[i].CurValue,
                        MathHelper.LinearInterpolation
                    );

                    countingJackpot.ValueChange += updateText;
                    _jackpotItems[i].CountingAnimation = countingJackpot;

                    if (actions == null)
                    {
                        actions = new List<AbstractIntervalAction>();
                    }

                    actions.Add(countingJackpot);
                }
            }

            if (action != null)
            {
                if (actions != null)
                {
                    actions.Add(action);
                }
                else
                {
                    actions = new List<AbstractIntervalAction> { action };
                }
            }

            ActionActivator.Stop();
            if (actions != null)
            {
                ActionActivator.Action = new ParallelInterval(actions);
                ActionActivator.Start();
            }
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Only the first winning item is handled, and only when the response is non-null.
            var spinResponse = GameStateMachine.Stop.CurrentResponse;

            ParseProgressiveStates(spinResponse);
            UpdateJackpots(true);
            StartJackpotsAnimations();

            var winItem = _jackpotItems.FirstOrDefault(x => x.IsWin);
            if (winItem != null && spinResponse != null)
            {
                // Holds the awaiter until the wait below has ended and the state machine has
                // resumed.
                awaiter.AddRef();

                MachineEnvironment.EventAggregator.SendMessage(new PopupIsOpened());

                if (winItem.CountingAnimation != null)
                {
                    // Example: 300 ms elapsed gives 2300 ms, so the winner's counter runs another
                    // full CountingTime.
                    winItem.CountingAnimation.DurationInMilliseconds
                        = (int)winItem.CountingAnimation.ElapsedTime + CountingTime;
                }

                int showJackpotDelay = 500 + CountingTime;
                try
                {
                    // A cancelled wait is swallowed, and the finally block still resumes the state
                    // machine.
                    await GameTimer.Wait(showJackpotDelay, null, MachineEnvironment.CancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    GameStateMachine.Resume();
                }

                awaiter.Release();

                // IsWin is still set, so the winning item drops to bet times multiplier and counts
                // up from there.
                UpdateJackpots(false);
                StartJackpotsAnimations();

                // Example: jackpot win 2235 plus spin win 400 sends 2635.
                var winAmount = winItem.WinAmount + spinResponse.WinAmount;
                MachineEnvironment.EventAggregator.SendMessage(new Win(winAmount, 0.0));

                // For a scatter response the popup is left open here.
                if (!spinResponse.IsScatter)
                {
                    MachineEnvironment.EventAggregator.SendMessage(new PopupIsClosed());
                }
            }
        }

        public override void Deinitialize()
        {
            // ActionActivator is null if Initialize never ran.
            if (ActionActivator != null)
            {
                ActionActivator.Stop();
            }
            base.Deinitialize();
        }

        protected virtual void ProcessStartFreeSpins(bool isStartGame)
        {
            OnFreeSpinsStart();
            // With isStartGame true the values are written at once; "dimmed" runs alongside the
            // counters in one group.
            StartJackpotsAnimations(isStartGame, new FuncIntervalAction(() =>
            {
                JackpotHolder.PostStateMachineEvent("dimmed");
            }, true));
        }
    }
}
