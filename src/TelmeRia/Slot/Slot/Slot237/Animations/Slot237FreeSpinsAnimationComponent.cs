/*
 * Builds the free-spins reel stop for this slot, where every reel engine stops in parallel with
 * anticipation and a landing animation. All engines share the landing animator list passed in at
 * construction.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;

namespace TelmeRia.Slot.Slot.Slot237.Animations
{
    internal class Slot237FreeSpinsAnimationComponent : MultiEngineScaleFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;
        
        public Slot237FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before the per-engine stop actions are created, and those actions receive the
            // same animator list.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            
            // Creates one stop action per engine index i, fed with that engine's sub-view reels,
            // free-spin and anticipation configs and anticipator.
            return _reelEngines.CreateActicipationAllEnginesParallelAction(_gameConfigs, i => new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i], _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator[i], _landingAnimators));
        }
    }
}
