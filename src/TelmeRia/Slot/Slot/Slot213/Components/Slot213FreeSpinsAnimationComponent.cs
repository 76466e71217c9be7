/*
 * Builds the reel stop action used during free spins, with anticipation and landing animations on
 * each reel engine.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    internal class Slot213FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;
        
        public Slot213FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response,
            ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // The landing animators are prepared from the stop state's response before the
            // per-engine actions that use them are created.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Each engine index gets its own sequential stop action. It is built from that
            // engine's reels, free-spin config, anticipation config and anticipator, and every
            // action shares one landing animator list.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                i => new Slot213SequentialAnticipatedSlotStopActionWithLandingAnimation(
                    i, 
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig, 
                    _gameConfigs[i].AnticipationConfig,
                    soundModel,
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true));

        }
    }
}
