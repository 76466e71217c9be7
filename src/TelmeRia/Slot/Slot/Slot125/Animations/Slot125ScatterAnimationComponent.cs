/*
 * Builds the stop action for a multi-engine scatter spin. It first passes the stop state to the
 * landing animators, then creates one anticipated stop action per engine, each also running
 * landing animations, and chains the engines in series. The same animator list from the
 * constructor is shared by every engine's action.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot125.Animations
{
    /// <summary>
    /// Scatter animation with landing animations, in which the engines stop in series.
    /// </summary>
    internal class Slot125ScatterAnimationComponent : MultiEngineScaleScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot125ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Runs once per stop, before any engine's action is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // Engine index i selects that engine's reels, sub view reels, game config and
            // anticipator.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(
                _reelEngines, _gameConfigs,
                i =>
                    new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                        MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
