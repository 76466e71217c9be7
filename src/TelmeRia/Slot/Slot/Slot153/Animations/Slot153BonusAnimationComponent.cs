/*
 * Builds the bonus-mode stop animation for a multi-engine machine. Initialize wraps the
 * "anticipationStart" sound node. Each stop then prepares the shared landing animators from the
 * stop state and chains one Slot153SlotStopAction per reel engine into a series. The stop actions
 * share the config, the animator list and the anticipation sound, and get no per-reel delay table.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot153.Animations.Actions;
using Monosyne.Scene.V3;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot153;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot153.Animations
{
    internal class Slot153BonusAnimationComponent : MultiEngineBonusAnimationComponent
    {
        private readonly Slot153Config _slotConfig;
        private readonly IList<ILandingAnimator> _landingAnimators;
        /// <summary>
        /// Set only in Initialize, so if CreateSlotStopAction runs before Initialize the stop
        /// actions receive null here.
        /// </summary>
        private ISoundPlayerWrapper _anticipationSound;

        public Slot153BonusAnimationComponent(
            Slot153Config slotConfig, IList<ILandingAnimator> landingAnimators)
        {
            _slotConfig = slotConfig;
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            _anticipationSound = SoundPlayerWrapperBuilder.ToSoundWrapper(
                MachineEnvironment.SoundsScene.FindById<AbstractNode>("anticipationStart"));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs before the per-engine actions are built, and those actions take the same
            // animator list.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // The lambda gets each engine index i and uses it to pick that engine's reel engine,
            // sub-view reels, game config and anticipator.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new Slot153SlotStopAction(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    withCustomTimeScale: true,
                    _slotConfig,
                    _anticipationSound,
                    null));
        }
    }
}
