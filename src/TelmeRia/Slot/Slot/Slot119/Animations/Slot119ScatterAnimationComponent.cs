/*
 * Builds the stop animation of scatter spins across several reel engines, the same way the
 * regular-spin component does. Initialize finds the anticipation start sound. Each stop then gives
 * the stop response to the landing animators and builds one stop action per engine, chained in
 * series.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot119.Animations
{
    /// <summary>
    /// Scatter spins stop as the regular ones: engines in series with anticipation, its start sound
    /// and the landing animations.
    /// </summary>
    internal class Slot119ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        protected readonly IList<ILandingAnimator> LandingAnimators;
        /// <summary>
        /// Set in Initialize. It is still null if a stop is built before Initialize has run.
        /// </summary>
        protected ISoundPlayerWrapper AnticipationSound;

        public Slot119ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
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
            // Must come before the engine actions are built, because those actions take the same
            // animator list and expect it to hold the stop state.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            // Per-engine lists are indexed by the same i, and every engine gets the regular sound
            // model and the shared anticipation sound.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], LandingAnimators, true, AnticipationSound));
        }
    }
}
