/*
 * Overrides how the free-spins stop is built for a multi-engine slot. The landing animators are
 * first given the stop state, and then one stop action per reel engine is joined into an
 * anticipation series that covers all engines.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.Animations;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot163.Animations
{
    internal class Slot163FreeSpinsAnimationComponent : Slot142FreeSpinsAnimationComponent
    {
        public Slot163FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }

        /// <summary>
        /// Same as the bonus stop, but uses each engine's free-spin config and the sound model
        /// passed in.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before the stop actions are built, so the shared landing animators already have
            // the stop state when they are handed to each action.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Index i selects that engine's reels, sub-view reels, configs and anticipator, so
            // engine i is never driven with another engine's data.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i => new Slot147.Animations.Actions.Slot147SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i], _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }
    }
}
