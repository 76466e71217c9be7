/*
 * Scatter-spin animation for the multi-engine Slot147 layout. Its stop step matches the
 * regular-spin component: it passes the Stop state to the landing animators, then chains one
 * Slot147SlotStopAction per engine in series with anticipation enabled. The scatter line step
 * scales scatter icons on every engine in parallel.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot147.Animations
{
    internal class Slot147ScatterAnimationComponent : MultiEngineScaleScatterAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot147ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Must come before the stop actions are built, so the animators have the Stop state
            // first.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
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
                    true));

        }


        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // Unlike the free-spin scatter animation, this one takes each engine's spin config
            // from GetSpinConfig and the current slot state instead of FreeSpinConfig. Every
            // engine gets the same "scatter_wild" string and the regular sound model's win and
            // start-spin sounds, plus its own view reels, win lines, scatter icon indexes and
            // objects to scale.
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i => new ScatterScaleAction(
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), 
                "scatter_wild",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                _slotParams.Params[i].ScatterIcons.Select(icon => icon.IconIndex),
                _objectsToScale[i]));
        }
    }
}
