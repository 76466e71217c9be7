/*
 * Replaces the stop step of the inherited respin/free-spin animation so reels stop with landing
 * animations. It first hands the landing animators the Stop state and the response. It then stops
 * every reel engine in parallel. Each engine uses its own sub-view reels, free-spin and
 * anticipation configs and anticipator, and all engines share the sound model and the landing
 * animator list.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using ContentSystem.Scenes;
using JetBrains.Annotations;
using Monosyne.Actions.Interval;
using Slot214Base = TelmeRia.Slot.Slot.Slot214.Animations.Slot214RespinFreeSpinAnimationComponent;

namespace TelmeRia.Slot.Slot.Slot253.Animations
{
    internal class Slot253RespinFreeSpinAnimationComponent : Slot214Base
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot253RespinFreeSpinAnimationComponent([NotNull] IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Runs before the per-engine stop actions are built, so the animators are prepared for
            // the Stop state first.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i =>
                new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i],
                    _responseHolder.SubViewReels[i], _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators));
        }
    }
}
