/*
 * Scatter-win variant of the multi-engine spin animation whose reel stop builds a sequential
 * anticipated stop action with landing animation for each engine. It shares the landing animator
 * list and one anticipation sound, found in Initialize, across all engines.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using SceneNode = Monosyne.Scene.V3.AbstractNode;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        /// <summary>
        /// Handed to BaseLandingAnimator before stops and to each engine's stop action.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;
        private ISoundPlayerWrapper _anticipationSound;

        public Slot199ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Same node id as the regular spin component, so both play the same anticipation
            // sound.
            _anticipationSound = MachineEnvironment.SoundsScene.FindById<SceneNode>(
                string.Format("anticipationSound_{0}_{1}", 0, 1)).ToSoundWrapper();
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The landing animators process the Stop state before any stop action exists.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // The i-th stop action takes the i-th engine's view reels, spin config and
            // anticipation config; the anticipator activator is also indexed by engine.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(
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
