/*
 * Builds the free-spin stop animation across several reel engines. The shared landing animators
 * are first given the stop response. Then MultiEngineUtils builds one stop action per engine and
 * runs them side by side. Each action gets that engine's own free-spin config and the sound model
 * passed in.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;

namespace TelmeRia.Slot.Slot.Slot119.Animations
{
    /// <summary>
    /// Free spins of Slot119: the active free-spin engines stop side by side, without anticipation,
    /// with the free-spin landing animations.
    /// </summary>
    internal class Slot119FreeSpinsAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        /// <summary>
        /// One list shared by every engine's stop action, so all engines animate landings through
        /// the same animators.
        /// </summary>
        protected readonly IList<ILandingAnimator> LandingAnimators;

        public Slot119FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            LandingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before the engine actions are built, so the animators already hold the stop
            // state when those actions use them.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            // Engine index i reads its own entries from _reelEngines, SubViewReels, _gameConfigs
            // and AnticipatorActivator, so each of these lists must be at least as long as the
            // engine count. The final argument is false here, where the regular and scatter
            // components pass true.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel,
                    MachineEnvironment.AnticipatorActivator[i], LandingAnimators, false));
        }
    }
}
