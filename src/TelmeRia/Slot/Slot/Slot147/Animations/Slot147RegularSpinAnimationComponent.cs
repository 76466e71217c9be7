/*
 * Regular-spin animation for the multi-engine Slot147 layout. On each stop it passes the Stop
 * state to the landing animators, then chains one Slot147SlotStopAction per engine in series with
 * anticipation enabled. Each engine's spin config is picked by MultiEngineUtils.GetSpinConfig from
 * the current slot state.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot147.Animations
{
    internal class Slot147RegularSpinAnimationComponent : MultiEngineScaleRegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot147RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override Vector2D GetOriginShift(GameComponent holder, int engineIndex)
        {
            // No horizontal shift and a vertical shift of the holder's full height; a holder 300
            // high gives (0, 300).
            return new Vector2D(0, holder.GetSize().Height);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Uses the series helper, unlike the parallel one in free spins, and passes true for
            // the anticipation flag.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(
                _reelEngines,
                _gameConfigs,
                i => new Slot147SlotStopAction(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true
            ));
        }
    }
}
