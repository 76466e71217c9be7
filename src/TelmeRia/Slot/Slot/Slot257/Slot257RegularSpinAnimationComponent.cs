/*
 * Builds the stop action for Slot257 regular spins. It first passes the Stop state to the base
 * class's landing animators, then chains one anticipated stop action per reel engine, each with
 * its own reels, spin config, anticipation config and activator, and with the base
 * AnticipationSound.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents;
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Stop;

namespace TelmeRia.Slot.Slot.Slot257
{
    internal class Slot257RegularSpinAnimationComponent : Slot231RegularSpinAnimationComponent
    {
        public Slot257RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
            : base(landingAnimators)
        { }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs when the stop action is built, before any reel engine stops.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);

            // The engine index i is used with the engine, sub-view reel, game config and
            // anticipator activator collections alike, so their lengths must cover every engine
            // index.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                i => new SequentialAnticipatedSlotStopActionWithLandingAnimation(i,
                            _reelEngines[i],
                            _responseHolder.SubViewReels[i],
                            MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                            _gameConfigs[i].AnticipationConfig,
                            GetRegularSoundModel(),
                            MachineEnvironment.AnticipatorActivator[i], LandingAnimators, true, AnticipationSound));
        }
    }
}
