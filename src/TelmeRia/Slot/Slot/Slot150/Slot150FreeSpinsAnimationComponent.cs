/*
 * Builds the free-spin win and reel-stop actions for a game whose spins can run on a main engine
 * or on mini-slot game zones. Win handling has two branches. A spin that stays on the main engine
 * uses the base line action. A spin in a mini-slot zone wraps that action in a mini-slot win
 * animation, may award a jackpot, pauses, and then broadcasts that switching engines is allowed.
 * The stop action first feeds the stop state's response to the landing animators, then builds one
 * anticipated stop action per reel engine.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.Slot.Slot118.Events;
using TelmeRia.Core.Sounds;
using JetBrains.Annotations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot150 {
    internal class Slot150FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent {
        private readonly Slot118Config _customGameConfig;
        private readonly Slot150MiniSlotAnimatorComponent _miniSlotWinAnimator;
        private readonly Slot118MiniSlotWinManager _miniSlotWinManager;
        private readonly Slot118GameZoneManager _gameZoneManager;
        private readonly IList<ILandingAnimator> _landingAnimators;

        /// <summary>
        /// Cached by GetStateMachineInternal; stays null until the base class first asks for the
        /// state machine.
        /// </summary>
        [CanBeNull]
        private Slot118GameStateMachine<SpinResponse> _stateMachine;

        public Slot150FreeSpinsAnimationComponent(Slot118Config customGameConfig, Slot150MiniSlotAnimatorComponent miniSlotWinAnimator, Slot118MiniSlotWinManager miniSlotWinManager, Slot118GameZoneManager gameZoneManager, IList<ILandingAnimator> landingAnimators)
        {
            _customGameConfig = customGameConfig;
            _miniSlotWinAnimator = miniSlotWinAnimator;
            _miniSlotWinManager = miniSlotWinManager;
            _gameZoneManager = gameZoneManager;
            _landingAnimators = landingAnimators;
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Assigns the cache and returns the same instance in one expression.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();
        }

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            // When no reel engine is active, FirstOrDefault gives null and IndexOf finds nothing,
            // so the spin gets an empty, zero-length action.
            if (_reelEngines.IndexOf(_reelEngines.FirstOrDefault(x => x.Active)) == -1)
                return new EmptyIntervalAction(0f);

            var activeGameZone = _gameZoneManager.ActiveGameZone;
            // Keeps the base line presentation whenever the main engine stays active through this
            // spin and the next, so no mini-slot steps or engine switch signal are added.
            if (_gameZoneManager.IsMainEngineActiveForCurrentAndNextSpin)
                return base.BuildFreeSpinLineAction(response, spinConfig);

            var actions = new List<AbstractIntervalAction>();
            // Zone 0 is not treated as a mini slot, so it skips the win animation and gets only
            // the pause and the switch signal.
            if (activeGameZone > 0) {
                var winType = _miniSlotWinManager.GetWinType(activeGameZone, response, _responseHolder.SubViewReels[activeGameZone]);
                // Jackpot values are indexed from zero while mini-slot zones start at 1, so zone 1
                // reads jackpot 0 and zone 3 reads jackpot 2.
                var winAmount = winType == MiniSlotWinType.Jackpot
                    ? _miniSlotWinManager.GetJackpotValue(activeGameZone - 1)
                    : response.WinAmount;
                
                // The base line action is nested inside the mini-slot win animation, so line wins
                // play as part of that animation rather than alongside it.
                actions.Add(_miniSlotWinAnimator.GetMiniSlotWinningAction(activeGameZone, base.BuildFreeSpinLineAction(response, spinConfig), activeGameZone, winAmount, winType));
                actions.Add(new FuncIntervalAction(() => {
                    if (winType == MiniSlotWinType.Jackpot) {
                        // The jackpot is won by this step, once the win animation has finished.
                        _miniSlotWinManager.WinJackpot(activeGameZone);
                    }
                }, true));
            }
            // Pause between the win presentation and the switch signal.
            actions.Add(new EmptyIntervalAction(1000));
            actions.Add(new FuncIntervalAction(() => {
                // Sent last, so engines may only switch after every win step above has completed.
                MachineEnvironment.EventAggregator.SendMessage(new Slot118Events.SwitchEngineAllowedEvent());
            }, true));
            return new SeriesAction(actions);
        }
        
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Landing animators get the stop state's response before the per-engine stop actions
            // that use them are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i => {
                // Each engine gets its own anticipation helper, sized by that engine's reel count
                // and its own anticipation settings.
                var anticipationHelper = new Slot150AnticipationHelper(_reelEngines[i].ReelConfig.ReelCount, _customGameConfig, _gameConfigs[i].AnticipationConfig);
                return new Slot118SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i], _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator[i], _landingAnimators, anticipationHelper);}
            );
        }

        private AbstractIntervalAction CreateStartSpinAction() {
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }
    }
}
