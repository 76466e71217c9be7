/*
 * Builds the free-spin stop animation for Slot142 across several reel engines. The landing
 * animators get the stop response first. Then each engine i gets a Slot142SlotStopAction with its
 * own free-spin config and the sound model passed in, and all engines run in parallel.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot142.Animations.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot142.Animations
{
    /// <summary>
    /// Free-spin animation as Slot125's: landing animations play as the reels stop and all engines
    /// stop in parallel, without anticipation.
    /// </summary>
    internal class Slot142FreeSpinsAnimationComponent : MultiEngineScaleFreeSpinAnimationComponent
    {
        /// <summary>
        /// One list shared by every engine's stop action.
        /// </summary>
        protected readonly IList<ILandingAnimator> _landingAnimators;

        public Slot142FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Engine i's view reels, configs and anticipator are all looked up by i, so these
            // lists must match the engine count. false is passed here, where the regular and
            // scatter components pass true.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(
                _reelEngines, _gameConfigs,
                i =>
                    new Slot142SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                        _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel,
                        MachineEnvironment.AnticipatorActivator[i], _landingAnimators, false));
        }
    }
}
