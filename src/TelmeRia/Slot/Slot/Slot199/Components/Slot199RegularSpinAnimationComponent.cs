/*
 * Regular spin animation for the multi-engine slot, building the win line animation and the reel
 * stop animation across every reel engine. Line animations run for all engines in parallel, each a
 * scatter-pay line action fed by that engine's sub view reels, win lines, line models, render
 * objects and wild, bonus and scatter index sets. Stop actions go through the anticipation series
 * helper, with per-engine stop actions that share the landing animators and the single
 * anticipation sound found in Initialize.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Spin;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using SceneNode = Monosyne.Scene.V3.AbstractNode;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        /// <summary>
        /// Shared by every engine's stop action and given to BaseLandingAnimator with the Stop
        /// state before each stop is built.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;
        private ISoundPlayerWrapper _anticipationSound;

        public Slot199RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The id formats to "anticipationSound_0_1", so all engines use this one sound node.
            _anticipationSound = MachineEnvironment.SoundsScene.FindById<SceneNode>(
                string.Format("anticipationSound_{0}_{1}", 0, 1)).ToSoundWrapper();
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // The helper passes each engine index as i, so every per-engine list read here needs
            // an entry for each engine.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i =>
                new RegularSpinLineActionWithScatterPay(
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i],
                    _slotParams.MultiLineModels[i],
                    _linesRenderObjects[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    "repeated",
                    _multiWildsIndexes[i],
                    _multiBonusIndexes[i],
                    _multiScattersIndexes[i],
                    soundModelFactory.GetWinSound()));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Runs before the stop actions are built, so the landing animators have processed the
            // Stop state first.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Unlike the line animations, stops go through the anticipation series helper, which
            // receives each engine's game config.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new Slot137SlotStopAction(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true,
                    _anticipationSound));
        }
    }
}
