/*
 * Connects the game's spin flow to the jackpot panel. Load stores the scene, slot state, tickable
 * and cancellation source, and Initialize then builds the panel from them, so Load must come
 * first. The first init response supplies the tier multipliers and pools and shows the first tier.
 * After that, each spin request refreshes the pools, Accelerate ticks the shown prize and bet
 * changes redraw it. Free spins dim the panel, and Run clears the pool of the tier that was paid.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    /// <summary>
    /// Feeds jackpot pools, multipliers and bet changes into the panel, and dims it during free
    /// spins.
    /// </summary>
    internal class Slot101JackpotPanelComponent : ListenerSlotComponent, IRunnerComponent, IListener<Accelerate>, IListener<BetChanged>
    {
        private GameComponent _slotScene;
        private Slot101JackpotPanel _panel;
        private CancellationTokenSource _cancellationTokenSource;
        private SlotStateProvider _slotState;
        private GameFeatureManager _betManager;
        /// <summary>
        /// Receives the panel's digit container in Initialize, while the panel node itself is added
        /// under the scene.
        /// </summary>
        private TickableObject _tickable;

        public override void Load(LoadContext context)
        {
            _slotScene = context.Scene;
            _slotState = context.SlotState;
            _tickable = context.Tickable;
            _cancellationTokenSource = context.CancellationTokenSource;
        }

        public override void Initialize()
        {
            _betManager = MachineEnvironment.BetManager;
            // The panel shares this cancellation source, so its show and hide callbacks and its
            // counter ticks stop once the source is cancelled.
            _panel = new Slot101JackpotPanel(_slotScene.FindById<ControlNode>("jackpot"),
                _cancellationTokenSource);
            _slotScene.AddChild(_panel);
            // The panel's Draw drives the six-second tier cycle, so the panel has to stay in the
            // scene for the tiers to rotate.
            _tickable.AddChild(_panel.Container);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // While general free spins run, the panel is dimmed and its tier cycle and prize ticks
            // are frozen. It is re-enabled when they stop.
            _slotState.StartGeneralFreeSpins += OnStartGeneralFreeSpins;
            _slotState.StopGeneralFreeSpins += OnStopGeneralFreeSpins;
            GameStateMachine.InitGame.ParamedEntered += OnInitGameParamEntered;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamEntered;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();

            // Skips the free-spin handlers when Load has not set the slot state.
            if (_slotState != null)
            {
                _slotState.StartGeneralFreeSpins -= OnStartGeneralFreeSpins;
                _slotState.StopGeneralFreeSpins -= OnStopGeneralFreeSpins;
            }

            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamEntered;
                GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
            }
        }

        private void OnMakeRequestParamEntered(SpinResponse current, SpinResponse previous)
        {
            // Reads the Stop state's response instead of the handler's current argument.
            JackpotsUpdate(GameStateMachine.Stop.CurrentResponse);
        }

        private void OnStopGeneralFreeSpins(SpinResponse spinResponse)
        {
            _panel.SetActive(true);
        }

        private void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            _panel.SetActive(false);
        }

        private void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
        {
            // Unsubscribes immediately, so multipliers are read only from the first init response.
            GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
            // Multipliers and pools must be set before NextJackpotInfo, because it reads both
            // through the panel's current prize for the first tier it shows.
            UpdateMultipliers(current);
            JackpotsUpdate(current);
            _panel.NextJackpotInfo();
        }

        public void Handle(Accelerate message)
        {
            // Each new spin raises the shown prize by the tier's percent of the total bet. The
            // panel defers this while switching tiers and ignores it while dimmed.
            _panel.Shift();
        }

        public void Handle(BetChanged message)
        {
            // Redraws the current tier's prize with the new bet at once. The stored pools are
            // unchanged until the next response.
            _panel.TotalBetUpdate(message.TotalBet);
        }

        private void JackpotsUpdate(SpinResponse current)
        {
            var progressiveStates = GetProgressiveStates(current);
            
            if (progressiveStates == null)
            {
                return;
            }
            // The pools are rebuilt from the response each time. This replaces any earlier
            // JackpotReset.
            var jackpots = new double[progressiveStates.Count];
            for (var i = 0; i < progressiveStates.Count; i++)
            {
                jackpots[i] = progressiveStates[i].coinsPrizePool;
            }
            // Index i of the array becomes tier i on the panel. The bet manager's
            // TotalFeatureValue is used as the total bet for the multiplied part of each prize.
            _panel.JackpotsUpdate(jackpots, _betManager.TotalFeatureValue);
        }

        private static List<ProgressiveState> GetProgressiveStates(SpinResponse current)
        {
            // Returns null for a null response, which callers treat as nothing to update.
            return current?.ProgressiveStates;
        }

        private void UpdateMultipliers(SpinResponse current)
        {
            var progressiveStates = GetProgressiveStates(current);

            if (progressiveStates == null)
            {
                return;
            }

            // A tier without a bet-multiplier checkpoint keeps a multiplier of 0.
            var multipliers = new double[progressiveStates.Count];

            for (var i = 0; i < progressiveStates.Count; i++)
            {
                var checkpoints = progressiveStates[i].checkpoints;
                
                if (checkpoints == null)
                {
                    continue;
                }

                foreach (var checkpoint in checkpoints)
                {
                    if (checkpoint.winType != "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE")
                    {
                        continue;
                    }

                    // Only the first matching checkpoint of a tier is read, because the loop
                    // breaks after it.
                    multipliers[i] = checkpoint.ValueAsDouble();
                    break;
                }
            }

            _panel.SetMultipliers(multipliers);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Resets only the first tier that has checkpoints, which is the same tier the icon
            // component pays out.
            var current = GameStateMachine.Stop.CurrentResponse?.ProgressiveStates;
            // With no response or no progressive states, every pool stays as it is.
            if (current == null)
            {
                return;
            }

            for (var i = 0; i < current.Count; i++)
            {
                if (current[i].checkpoints != null)
                { 
                    _panel.JackpotReset(i);
                    break;
                }
            }
        }
    }
}
