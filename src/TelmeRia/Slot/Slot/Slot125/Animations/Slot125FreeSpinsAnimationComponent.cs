/*
 * Free-spins animation for a multi-engine slot. It stops all engines with anticipation and landing
 * animations, using each engine's free-spin config and the sound model the caller passes in.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot125.Animations
{
    internal class Slot125FreeSpinsAnimationComponent : MultiEngineScaleFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot125FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // The landing animators receive the stop state when the stop action is built, ahead of
            // any reel landing.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Unlike the bonus and regular components, which build series actions, this builds the
            // per-engine stop actions through the parallel helper. The config is always
            // FreeSpinConfig, never one derived from slot state.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(
                _reelEngines, _gameConfigs,
                i =>
                    new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                        _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel,
                        MachineEnvironment.AnticipatorActivator[i], _landingAnimators, false));
        }
    }
}
