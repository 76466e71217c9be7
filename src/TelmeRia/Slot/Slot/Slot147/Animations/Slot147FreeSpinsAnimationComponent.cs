/*
 * Free-spin animation for the multi-engine Slot147 layout. On each stop it passes the Stop state
 * to the landing animators, then builds one Slot147SlotStopAction per reel engine and runs them in
 * parallel. Each engine's action uses that engine's free-spin config, anticipation config and
 * anticipator activator, and all share the sound model passed in. Scatter wins run a scale action
 * on every engine in parallel, each with the engine's own view reels, win lines, scatter icon ids
 * and objects to scale.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot147.Animations
{
    internal class Slot147FreeSpinsAnimationComponent : MultiEngineScaleFreeSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot147FreeSpinsAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Called before any stop action is built, so the animators have the Stop state before
            // the engines stop.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // The anticipation flag is false here and the engines stop in parallel, whereas the
            // regular and scatter components pass true and stop the engines in series.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(
                _reelEngines,
                _gameConfigs, i => new Slot147SlotStopAction(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig,
                    soundModel,
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    false));
        }

        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse r)
        {
            // Every engine gets the same "scatter_wild" string and the regular sound model's win
            // and start-spin sounds, but its own free-spin config and scatter icon indexes.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i => new ScatterScaleAction(
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i],
                _gameConfigs[i].FreeSpinConfig,
                "scatter_wild",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                _slotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex),
                _objectsToScale[i])
            );
        }
    }
}
