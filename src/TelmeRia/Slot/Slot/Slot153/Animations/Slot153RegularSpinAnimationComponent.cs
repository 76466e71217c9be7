/*
 * Builds the regular-spin stop animation as a series of per-engine Slot153SlotStopAction
 * instances. It reuses the landing animators and anticipation sound held by the Slot119 base
 * class. Like the bonus version, it uses each engine's current spin config, a custom time scale
 * and no per-reel delay table.
 */
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119.Animations;
using TelmeRia.Slot.Slot.Slot153.Animations.Actions;
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne.Actions.Interval;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot153.Animations
{
    internal class Slot153RegularSpinAnimationComponent : Slot119RegularSpinAnimationComponent
    {
        private readonly Slot153Config _slotConfig;

        public Slot153RegularSpinAnimationComponent(Slot153Config slotConfig, IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
            _slotConfig = slotConfig;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(TelmeRia.Core.ReelNetAPI.SpinResponse r)
        {
            // The landing animators are prepared from the stop state before the per-engine actions
            // that share them are built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
                new Slot153SlotStopAction(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    LandingAnimators,
                    withCustomTimeScale: true,
                    _slotConfig,
                    AnticipationSound,
                    null));
        }
    }
}
