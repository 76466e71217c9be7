/*
 * Builds the regular-spin animations for a multi-engine slot. Line-win animations run on all reel
 * engines in parallel, and the stop sequence runs engine by engine with anticipation. The landing
 * animators passed in are shared by every engine's stop action, and they are handed the Stop state
 * before the stop sequence is built.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Slot.Slot119.Animations;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.Animations.Actions;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Slot.Slot.Slot196.Animations
{
    internal class Slot196RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        protected readonly IList<ILandingAnimator> _landingAnimators;

        public Slot196RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // Creates one line action per engine index i. Each uses that engine's sub-view reels,
            // win lines, line model, and wild, bonus and scatter indexes, together with the shared
            // win sound.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines,
                i => new Slot119RegularSpinLineAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                    _responseHolder.SubWinLines[i], _slotParams.MultiLineModels[i], _linesRenderObjects[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), "repeated", _multiWildsIndexes[i],
                    _multiBonusIndexes[i], _multiScattersIndexes[i], soundModelFactory.GetWinSound())
            );
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // Called each time a stop action is created, before the series action is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                i => new Slot142SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true)
            );
        }
    }
}
