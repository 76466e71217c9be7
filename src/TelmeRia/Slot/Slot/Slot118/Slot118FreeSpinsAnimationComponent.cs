/*
 * Builds the free-spin win presentation and the reel stop sequence for a slot with a main engine
 * and numbered mini-slot game zones. The zone manager decides the case. If the main engine stays
 * active for this spin and the next, the base line action is used unchanged. Otherwise, for a
 * mini-slot zone, the base line action is wrapped in a mini-slot win animation and followed by a
 * jackpot award when the win is a jackpot. Every non-main path then ends with a pause and a
 * SwitchEngineAllowedEvent. Stop building first hands the Stop state to the landing animators and
 * then chains one stop action per engine.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot118.Events;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot118
{
    /// <summary>
    /// Mini slot wins display for inactive engine.
    /// </summary>
    internal class Slot118FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        private readonly Slot118Config _customGameConfig;
        private readonly Slot118MiniSlotAnimator _miniSlotWinAnimator;
        private readonly Slot118MiniSlotWinManager _miniSlotWinManager;
        private readonly Slot118GameZoneManager _gameZoneManager;
        private readonly IList<ILandingAnimator> _landingAnimators;
        /// <summary>
        /// Set as a side effect of GetStateMachineInternal, which returns the same instance it
        /// stores.
        /// </summary>
        private Slot118GameStateMachine<SpinResponse> _stateMachine;

        public Slot118FreeSpinsAnimationComponent(
            Slot118Config customGameConfig,
            Slot118MiniSlotAnimator miniSlotWinAnimator,
            Slot118MiniSlotWinManager miniSlotWinManager,
            Slot118GameZoneManager gameZoneManager,
            IList<ILandingAnimator> landingAnimators)
        {
            _customGameConfig = customGameConfig;
            _miniSlotWinAnimator = miniSlotWinAnimator;
            _miniSlotWinManager = miniSlotWinManager;
            _gameZoneManager = gameZoneManager;
            _landingAnimators = landingAnimators;
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();
        }

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            // FirstOrDefault yields null when no engine is active, and IndexOf then returns -1, so
            // a spin with no active engine produces an empty action and no switch event.
            if (_reelEngines.IndexOf(_reelEngines.FirstOrDefault(x => x.Active)) == -1)
            {
                return new EmptyIntervalAction();
            }

            var activeGameZone = _gameZoneManager.ActiveGameZone;

            // Only this path skips the pause and the switch event, so a spin staying on the main
            // engine presents wins like a plain slot.
            if (_gameZoneManager.IsMainEngineActiveForCurrentAndNextSpin)
            {
                return base.BuildFreeSpinLineAction(response, spinConfig);
            }

            var actions = new List<AbstractIntervalAction>();

            // Zone 0 is the main engine and -1 means no response, so only zones above 0 get the
            // mini-slot animation; zone 0 about to switch goes straight to the pause.
            if (activeGameZone > 0)
            {
                var winType = _miniSlotWinManager.GetWinType(activeGameZone, response, _responseHolder.SubViewReels[activeGameZone]);
                // Jackpot values are read at zone minus one, so zone 1 reads index 0; any other
                // win type shows the response's total WinAmount.
                var miniSlotWon = winType == MiniSlotWinType.Jackpot
                    ? _miniSlotWinManager.GetJackpotValue(activeGameZone - 1)
                    : response.WinAmount;
                // The base line action is nested inside the mini-slot animation, so line wins play
                // as part of it rather than after it.
                actions.Add(_miniSlotWinAnimator.GetMiniSlotWinningAction(
                    activeGameZone, 
                    base.BuildFreeSpinLineAction(response, spinConfig),
                    activeGameZone,
                    miniSlotWon,
                    winType));

                // The jackpot is won by this step of the series, so it only runs once the win
                // animation has finished.
                actions.Add(new FuncIntervalAction(() =>
                {
                    if (winType == MiniSlotWinType.Jackpot)
                    {
                        _miniSlotWinManager.WinJackpot(activeGameZone);
                    }
                }));
            }

            // A fixed 1000f empty interval separates the win display from the switch permission.
            actions.Add(new EmptyIntervalAction(1000f));

            // Sent last in the series, so the engine switch is allowed only after every win
            // animation and the jackpot award have run.
            actions.Add(new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessage(new Slot118Events.SwitchEngineAllowedEvent())));

            return new SeriesAction(actions);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // The landing animators get the Stop state before any per-engine stop action is built,
            // because each of those actions receives the same animator list.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Each engine index i gets its own stop action, built from that engine's sub-view
            // reels, free-spin and anticipation configs, anticipator and an anticipation helper
            // sized by its reel count.
            return MultiEngine.MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, 
                i => new Slot118SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i], _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, 
                    soundModel, MachineEnvironment.AnticipatorActivator[i], _landingAnimators,
                    new Slot118AnticipationHelper(_reelEngines[i].ReelConfig.ReelCount, _customGameConfig)));
        }
    }
}
