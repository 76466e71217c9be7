/*
 * Builds the stop and win-line animations of regular spins across several reel engines. Initialize
 * must run before any stop is built, because it looks up the anticipation sound that every
 * engine's stop action receives. A stop first hands the stop response to the shared landing
 * animators, then chains the per-engine stop actions in series. The line animation afterwards
 * plays every engine's win lines in parallel.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot119.Animations
{
    /// <summary>
    /// Regular spins of Slot119: the engines stop in series with anticipation, its start sound and
    /// the landing animations, then every engine shows its win lines with Slot119RegularSpinLineAction.
    /// </summary>
    internal class Slot119RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        /// <summary>
        /// One list handed to every engine's stop action.
        /// </summary>
        protected readonly IList<ILandingAnimator> LandingAnimators;
        /// <summary>
        /// Null until Initialize runs. It is found by the id anticipationStart in the sounds scene
        /// and wrapped as a sound player.
        /// </summary>
        protected ISoundPlayerWrapper AnticipationSound;

        public Slot119RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            LandingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            AnticipationSound = MachineEnvironment.SoundsScene.FindById<Monosyne.Scene.V3.AbstractNode>("anticipationStart").ToSoundWrapper();
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The landing animators take the stop response before the stop actions that use them
            // are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            // Each engine's spin config is picked from the current slot state and that engine's
            // game config, rather than fixed to one config. The same anticipation sound and
            // regular sound model go to every engine.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], LandingAnimators, true, AnticipationSound));
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // Engine i gets its own view reels, win lines, line model, line renderer and wild,
            // bonus and scatter index lists, all looked up by the same index i. The win sound
            // comes from the sound model passed in and is shared by all engines.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines,
                i => new Slot119RegularSpinLineAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), LineAnimationName, _multiWildsIndexes[i],
                    _multiBonusIndexes[i], _multiScattersIndexes[i], soundModelFactory.GetWinSound()));
        }
    }
}
