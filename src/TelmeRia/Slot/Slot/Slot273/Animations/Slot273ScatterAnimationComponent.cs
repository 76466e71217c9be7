/*
 * Builds this slot's reel-stop and scatter-win animations across every reel engine, adding landing
 * animators to the stop sequence. Both overrides fan out by engine index i and read the engine,
 * view reels, win lines, game config and scaled object at that same index from base-component
 * state, so those per-engine lists must line up by index.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;
using System.Linq;
using TelmeRia.Slot.Actions.Scale;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot273.Animations
{
    internal class Slot273ScatterAnimationComponent : MultiEngineScaleScatterAnimationComponent
    {
        /// <summary>
        /// One list serves all engines; the same instance is handed to each engine's stop action.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot273ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The Stop state is fed to the landing animators before the per-engine stop actions
            // are built; the anticipated stops then run as a series, engine after engine.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return CreateAnticipationAllEnginesSeriesAction(
                i => new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i],
                    _responseHolder.SubViewReels[i], MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i], _landingAnimators));
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return CreateAllEnginesParallelAction(i => new Slot273ScatterScaleAction(
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                _slotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex), 
                _objectsToScale[i]
            ));
        }
    }
}
