/*
 * Shows four jackpot values on the scene and counts their labels up to new values. Each value is
 * the server prize pool plus the bet manager's feature value times a fixed multiplier. Initialize
 * finds the labels and builds the items, keyed 0 to 3. On the first InitGame entry, values are
 * restored from the start-game response and written to the labels directly. After a regular spin
 * through Run, and on each total-bet change, UpdateJackpots recomputes CurValue and a PrevValue
 * starting point capped by the configured delta. StartJackpotsAnimations then interpolates each
 * label from PrevValue to CurValue. GetJackpotsEvent is answered with the current values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Core.API;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Extensions = Monosyne.Actions.Interval.Extensions;
using TypeExtensions = Monosyne.Ext.TypeExtensions;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199JackpotComponent :
        ListenerSlotComponent,
        IRunnerComponent,
        IListener<BetChanged>,
        IListener<GetJackpotsEvent>
    {
        /// <summary>
        /// Passed as the duration of each item's counting interpolation.
        /// </summary>
        const int CountingTime = 2000;
        const int JackpotCount = 4;

        readonly Dictionary<int, JackpotPanelItem> _jackpotItemsDictionary;
        readonly Dictionary<int, double> _multipliersDictionary;
        readonly IJackpotConfig _jackpotConfig;

        ActionActivator _actionActivator;
        long _lastTotalBet;

        /// <summary>
        /// True only for a plain spin: no respins left, no free spins, and not a bonus round. Run
        /// does nothing otherwise.
        /// </summary>
        bool IsJackpotNeedToUpdate =>
            CurrentResponse.ReSpinCount == 0 &&
            CurrentResponse.FreeSpins.Count == 0 &&
            !CurrentResponse.IsBonus;

        public Slot199JackpotComponent(IJackpotConfig jackpotConfig)
        {
            _jackpotConfig = jackpotConfig;
            // Multipliers are keyed 1 to 4. Initialize reads them with id = iid + 1, so item key 0
            // gets 7.0 and item key 3 gets 150.0.
            _multipliersDictionary = new Dictionary<int, double>
            {
                { 1, 7.0 },
                { 2, 12.0 },
                { 3, 50.0 },
                { 4, 150.0 },
            };
            _jackpotItemsDictionary = new Dictionary<int, JackpotPanelItem>(JackpotCount);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            if (IsJackpotNeedToUpdate == false)
                return;
            // Prize pools come from the current response before the values are recomputed with
            // counting allowed, and the counting animation then starts.
            ParseProgressiveStates(CurrentResponse);
            UpdateJackpots(true);
            StartJackpotsAnimations();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGameEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGameEntered;
            }

            base.Unsubscribe();
        }
        
        void OnInitGameEntered(SpinResponse current, SpinResponse previous)
        {
            // The handler removes itself, so the restore runs only on the first InitGame entry.
            GameStateMachine.InitGame.ParamedEntered -= OnInitGameEntered;
            RestoreGame();
        }

        void RestoreGame()
        {
            // Restoring reads the start-game response held by the environment, not the responses
            // passed to the handler.
            ParseProgressiveStates(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);
            UpdateJackpots(false);
            // InitializeJackpots sets PrevValue to CurValue and writes CurValue straight to the
            // labels, so the restored values appear without counting.
            InitializeJackpots();
        } 

        public override void Initialize()
        {
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            
            // The labels are looked up as "jackpot_0" to "jackpot_3" under the "jackpot" node, and
            // each item's key matches its label suffix.
            var jackpotNode = MachineEnvironment.SlotScene.FindById<AbstractNode>("jackpot");
            for (int iid = 0; iid < JackpotCount; iid++)
            {
                int id = iid + 1;
                string textId = $"jackpot_{iid.ToString()}";

                double multiplier = _multipliersDictionary[id];
                var jackpotValueLabel = jackpotNode.FindById<GameComponent>(textId);
                var jackpotPanelItem = new JackpotPanelItem
                {
                    TextComponent = jackpotValueLabel,
                    Multiplier = multiplier,
                };
                _jackpotItemsDictionary.Add(iid, jackpotPanelItem);
            }
        }

        public override void Deinitialize()
        {
            _actionActivator?.Stop();
            base.Deinitialize();
        }

        void StartJackpotsAnimations(bool doNotCount = false)
        {
            var actions = new List<AbstractIntervalAction>();
            foreach (var jackpotItem in _jackpotItemsDictionary.Values)
            {
                // In this path no animation is added, so the action list stays empty and the
                // activator is stopped but not restarted.
                if (doNotCount)
                {
                    UpdateJackpotItemValue(jackpotItem);
                    continue;
                }

                // Each step writes the interpolated value to the label and stores it in PrevValue.
                var animation = new InterpolateIntervalAction<double>()
                    .WithParameters(CountingTime, jackpotItem.PrevValue, jackpotItem.CurValue,
                        MathHelper.LinearInterpolation,
                        changedValue => { UpdateJackpotItemValue(jackpotItem, changedValue); });
                actions.Add(animation);
            }

            // Stopping first replaces any count still running, so two counts never drive the same
            // labels.
            _actionActivator.Stop();
            if (actions.Count > 0)
            {
                _actionActivator.Action = new ParallelInterval(actions);
                // The action is assigned but not started once the environment's cancellation has
                // been requested.
                if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                {
                    _actionActivator.Start();
                }
            }
        }

        void UpdateJackpotItemValue(JackpotPanelItem jackpotItem, double changedValue = 0)
        {
            if (jackpotItem == null)
                return;
            // Storing the shown value lets an interrupted count resume from where it stopped. For
            // example, a count from 1000 to 1500 stopped at 1200 leaves PrevValue at 1200 for the
            // next animation.
            jackpotItem.PrevValue = changedValue > 0 ? changedValue : jackpotItem.CurValue;
            SetTextFieldValue(jackpotItem.TextComponent, changedValue);
        }

        void InitializeJackpots()
        {
            foreach (var jackpotItem in _jackpotItemsDictionary.Values)
            {
                jackpotItem.PrevValue = jackpotItem.CurValue;
                SetTextFieldValue(jackpotItem.TextComponent, jackpotItem.CurValue);
            }
        }

        void SetTextFieldValue(GameComponent sceneObject, double value)
        {
            // Math.Round uses banker's rounding, so 2.5 shows as 2 and 3.5 shows as 4, before the
            // number gets comma separators.
            var stringValue = TypeExtensions.ToCommaSeparatedString(Math.Round(value));
            sceneObject.ChangeText(stringValue);
        }

        void ParseProgressiveStates(SpinResponse spinResult)
        {
            if (spinResult == null)
                return;
            var progressiveStates = spinResult.ProgressiveStates;
            if (progressiveStates == null)
                return;
            foreach (var progressiveState in progressiveStates)
            {
                int id = progressiveState.id;
                // Only progressive ids equal to an item key (0 to 3) are applied; other ids are
                // ignored.
                if (_jackpotItemsDictionary.ContainsKey(id))
                {
                    var jackpotItem = _jackpotItemsDictionary[id];
                    double multiplier = jackpotItem.Multiplier;
                    jackpotItem.PrizePool = progressiveState.coinsPrizePool;
                    // For example, a total bet of 100 with multiplier 12 gives a WinAmount of
                    // 1200.
                    jackpotItem.WinAmount = (long) Math.Round(spinResult.GetTotalBet() * multiplier);
                }
            }
        }

        void UpdateJackpots(bool isCountAllowed)
        {
            int delta = _jackpotConfig.JackpotCountingDelta;
            foreach (var jackpotItem in _jackpotItemsDictionary.Values)
            {
                long currencyValue = MachineEnvironment.BetManager.TotalFeatureValue;
                double multiplier = jackpotItem.Multiplier;
                // For example, a prize pool of 5000, a feature value of 100 and multiplier 7 give
                // a CurValue of 5700.
                double curValue = jackpotItem.PrizePool + currencyValue * multiplier;
                jackpotItem.CurValue = curValue;

                if (isCountAllowed)
                {
                    // With counting allowed, the count covers at most the configured delta. With a
                    // delta of 500, a PrevValue of 1000 and a CurValue of 5700, PrevValue becomes
                    // 5200. A CurValue below PrevValue is left as is, so that count runs downward.
                    if (jackpotItem.CurValue - jackpotItem.PrevValue > delta)
                        jackpotItem.PrevValue = jackpotItem.CurValue - delta;
                    continue;
                }

                // On restore, the label starts a full delta below the value, or halfway when the
                // value is not above the delta. With a delta of 500 and a CurValue of 300,
                // PrevValue becomes 150.
                double newDelta = jackpotItem.CurValue > delta ? delta : jackpotItem.CurValue / 2;
                jackpotItem.PrevValue = jackpotItem.CurValue - newDelta;
            }
        }

        public void Handle(GetJackpotsEvent message)
        {
            // The answer is keyed 0 to 3, and the cast to long drops any fractional part of
            // CurValue.
            message.JackpotValues = _jackpotItemsDictionary.ToDictionary(kvp => kvp.Key, kvp => (long) kvp.Value.CurValue);
        }

        // ChangeTotalBet
        public void Handle(BetChanged message)
        {
            // _lastTotalBet starts at 0, so the first change to a non-zero total always
            // recomputes; repeats of the same total are ignored.
            if (_lastTotalBet == message.TotalBet)
                return;
            UpdateJackpots(true);
            StartJackpotsAnimations();
            _lastTotalBet = message.TotalBet;
        }
    }
}
