/*
 * Builds the reel-stop animation for three spin modes (bonus, regular and free spins) on a
 * multi-engine slot. Each component keeps the landing animator list it was constructed with and
 * overrides CreateSlotStopAction. That override first hands the Stop state to those animators,
 * then asks MultiEngineUtils for an anticipation series over all reel engines, creating one
 * Slot147SlotStopAction per engine index. The bonus and regular variants derive the spin config
 * from the slot state and use the regular sound model. The free-spin variant uses each engine's
 * FreeSpinConfig and the sound model passed in by the caller.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot223.Animations
{
    internal class Slot223BonusAnimationComponent : MultiEngineBonusAnimationComponent
    {
        /// <summary>
        /// The same list instance is stored and handed to every per-engine stop action, so
        /// animators added to or removed from it by the owner are seen here too.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot223BonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // This runs synchronously while the stop action is being built, not when the returned
            // action later plays, so the animators learn of the Stop state before any reel starts
            // stopping.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // The factory receives an engine index i and uses it to index _reelEngines,
            // SubViewReels, _gameConfigs and AnticipatorActivator alike, so all four must line up
            // and hold at least as many entries as there are reel engines.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new Slot147SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators, true));
        }
    }

    internal class Slot223RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot223RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // Same ordering as the bonus component: the animators are notified before the
            // per-engine stop series is built and returned.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new Slot147SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }

    internal class Slot223FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot223FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response,
            ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Unlike the other two modes, the config comes from each engine's own FreeSpinConfig,
            // while the caller's soundModel is shared by every engine's stop action.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new Slot147SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel,
                    MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
