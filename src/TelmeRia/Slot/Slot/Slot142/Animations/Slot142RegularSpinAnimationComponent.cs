/*
 * Builds the regular-spin stop animation for Slot142. After the landing animators get the stop
 * response, one Slot142SlotStopAction is made per engine, with a config chosen from the slot state
 * and the regular sound model. MultiEngineUtils chains these actions in series.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot142.Animations.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot142.Animations
{
    /// <summary>
    /// Regular-spin animation as Slot125's: landing animations play as the reels stop and the
    /// engines stop in series with anticipation.
    /// </summary>
    internal class Slot142RegularSpinAnimationComponent : MultiEngineScaleRegularSpinAnimationComponent
    {
        protected readonly IList<ILandingAnimator> _landingAnimators;

        public Slot142RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Must come first so the animators hold the stop state before any engine action that
            // uses them is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Passes true as the last argument, where the free-spin component passes false. Each
            // engine's spin config comes from the slot state rather than a fixed free-spin config.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(
                _reelEngines, _gameConfigs,
                i =>
                    new Slot142SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                        MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
