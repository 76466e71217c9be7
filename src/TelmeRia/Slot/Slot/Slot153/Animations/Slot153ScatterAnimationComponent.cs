/*
 * Gives Slot153 scatter spins the stop of Slot119's scatter component, but built from
 * Slot153SlotStopAction with the Slot153Config. The inherited Initialize sets AnticipationSound,
 * so it must run before a stop is built.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119.Animations;
using TelmeRia.Slot.Slot.Slot153.Animations.Actions;
using TelmeRia.Slot.SlotCommon.Slot153;

namespace TelmeRia.Slot.Slot.Slot153.Animations
{
    /// <summary>
    /// Scatter spins of Slot153 stop as its regular spins: engines in series with Slot153SlotStopAction,
    /// the anticipation start sound and the landing animations.
    /// </summary>
    internal class Slot153ScatterAnimationComponent : Slot119ScatterAnimationComponent
    {
        private readonly Slot153Config _slotConfig;

        public Slot153ScatterAnimationComponent(Slot153Config slotConfig, IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
            _slotConfig = slotConfig;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The landing animators take the stop response before the engine actions built below
            // use them.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            // The same slot config, anticipation sound and final null argument go to every
            // engine's action. Only the per-engine lists are indexed by i, and the actions run in
            // series.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new Slot153SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i], LandingAnimators,
                    withCustomTimeScale: true, _slotConfig, AnticipationSound, null));
        }
    }
}
