/*
 * Builds the reel-stop action for scatter play across several reel engines, adding landing
 * animations and an anticipation sound. Initialize must run before CreateSlotStopAction, because
 * it fetches the sound that every stop action wraps. The landing animators from the constructor
 * are first given the stop response, then handed to each engine's stop action.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot164.Animations
{
    internal class Slot164ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        /// <summary>
        /// One list instance serves both ProcessResponse and every engine's stop action.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;
        /// <summary>
        /// Stays null until Initialize runs, and CreateSlotStopAction reads it without a null
        /// check.
        /// </summary>
        private SoundPlayerNode _anticipationSound;

        public Slot164ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Looked up once here and reused for every stop action built afterwards.
            _anticipationSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("anticipationStart").GetSound();
        }

        /// <summary>
        /// Landing animators must process the stop response before the stop actions that use them
        /// are built.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The stop state is passed so the animators read the response for stopping.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // In scatter play, engines stop one after another so that anticipation can build
            // across them.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                i => new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i], _landingAnimators, isUseAnticipation: true, _anticipationSound.ToSoundWrapper()));
        }
    }

}
