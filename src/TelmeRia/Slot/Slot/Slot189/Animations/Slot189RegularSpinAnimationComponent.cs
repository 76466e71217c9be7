/*
 * Builds the reel animations for a multi-engine slot's regular spins. Stop actions cover every
 * engine and run in parallel. Line-win and auto-spin line animations use only the engine chosen by
 * the index given to the constructor. Initialize must run first, because it finds the anticipation
 * sound that each stop action is given.
 */
using System;
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot189.Animations
{
    internal class Slot189RegularSpinAnimationComponent: MultiEngineRegularSpinAnimationComponent
    {
        /// <summary>
        /// Shared by every engine's stop action. CreateSlotStopAction passes the stop response to
        /// this same list before any stop action is built.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;
        /// <summary>
        /// Index into each per-engine collection (reel engines, sub view reels, sub win lines, line
        /// models, render objects, game configs and symbol index sets); both line animations read
        /// only this entry.
        /// </summary>
        private readonly int _regularEngineIndex;
        /// <summary>
        /// Anticipation sound found once on initialize and passed to every engine's stop action; it
        /// is null before Initialize runs.
        /// </summary>
        private SoundPlayerNode _anticipationSound;

        public Slot189RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators, int regularEngineIndex)
        {
            _landingAnimators = landingAnimators;
            _regularEngineIndex = regularEngineIndex;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Looked up once by node id and cached, so each stop action reuses the same sound
            // node.
            _anticipationSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("anticipationStart").GetSound();
            // Scatter animation is built lazily so it reads the stop response at the time the
            // transition fires, not at initialize.
            GameStateMachine.StopToScatter.SetLazyAnimation(() => CreateLineAnimation(GameStateMachine.Stop.CurrentResponse, GetRegularSoundModel()));
        }

        /// <summary>
        /// Builds the win presentation for the selected engine from its reels, win lines, line
        /// model, render objects and spin config, plus that engine's wild, bonus and scatter
        /// indexes.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response,
            IReelSoundModel soundModelFactory) =>
            new Slot137RegularSpinLineAction(_reelEngines[_regularEngineIndex],
                _responseHolder.SubViewReels[_regularEngineIndex], _responseHolder.SubWinLines[_regularEngineIndex],
                _slotParams.MultiLineModels[_regularEngineIndex], _linesRenderObjects[_regularEngineIndex],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[_regularEngineIndex]), 
                "repeated",
				_multiWildsIndexes[_regularEngineIndex],
                _multiBonusIndexes[_regularEngineIndex],
                _multiScattersIndexes[_regularEngineIndex],
				soundModelFactory.GetWinSound());

        /// <summary>
        /// Uses the selected engine's free-spin config rather than its spin config, with the same
        /// win sound source as the regular line animation.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response,
            IReelSoundModel soundModelFactory) =>
            new TelmeRia.Slot.Actions.Lines.AutoSpinLineAction(_reelEngines[_regularEngineIndex],
                _responseHolder.SubWinLines[_regularEngineIndex], 
				_slotParams.MultiLineModels[_regularEngineIndex],
                _linesRenderObjects[_regularEngineIndex], _gameConfigs[_regularEngineIndex].FreeSpinConfig,
                soundModelFactory.GetWinSound());

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Landing animators must receive the response before the per-engine stop actions that
            // use them are created.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Called once per engine index, so each engine gets a spin config read from its own
            // game config and its own anticipator.
            Func<int, AbstractIntervalAction> action = (i) =>
            {
                var spinConfig = MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]);
                return new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    spinConfig, _gameConfigs[i].AnticipationConfig, 
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true, _anticipationSound.ToSoundWrapper());
            };
            // Combines the actions returned by the factory so that all engines stop in parallel.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, action);
        }
    }
}
