/*
 * Builds the reel-stop and bonus-win animations for a machine that runs several reel engines at
 * once. The stop action first hands the Stop state to the landing animators, then creates one
 * anticipated stop-with-landing action per engine and chains them through the anticipation series
 * helper. The bonus animation runs a Slot277BonusLineAction on every engine in parallel. When the
 * "IsSuperFreeSpinsBonus" condition holds, that is followed by the average-bet indicator's win
 * animation and activation sound, played together. The engines, configs, response holder, slot
 * state and line renderers used here come from the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.Actions;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot277.AverageBet;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.Animations
{
    internal class Slot277BonusAnimationComponent : MultiEngineScaleBonusAnimationComponent
    {
        private readonly Slot277AverageBetIndicatorScreen _averageBetIndicator;
        private readonly IStageHolder _stageHolder;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly ICondition _isFreeSpinsBonus;

        public Slot277BonusAnimationComponent(Slot277AverageBetIndicatorScreen averageBetIndicator,
            IStageHolder stageHolder,
            IList<ILandingAnimator> landingAnimators,
            IConditionProvider conditionProvider)
        {
            _averageBetIndicator = averageBetIndicator;
            _stageHolder = stageHolder;
            _landingAnimators = landingAnimators;
            // The condition is resolved by name once, at construction, and reused for every bonus
            // animation.
            _isFreeSpinsBonus = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpinsBonus");
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs while the stop action is being built, before the per-engine actions are
            // created; each of those actions then receives this same animator list.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // For engine index i, the lambda picks that engine's sub view reels, game config, spin
            // config and anticipator activator, so each engine stops against its own grid.
            return MultiEngine.MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                (int i) => new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    MultiEngine.MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true));
        }

        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse r)
        {
            // Each engine gets its own sub view reels, sub win lines, line model and renderer, and
            // its bonus icon list is reduced to the icon indexes from that engine's parameters.
            AbstractIntervalAction bonusAction = MultiEngine.MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines,
                (int i) => new Slot277BonusLineAction(_reelEngines[i], _responseHolder.SubViewReels[i], _responseHolder.SubWinLines[i],
                _slotParams.MultiLineModels[i], _linesRenderObjects[i],
                MultiEngine.MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                "repeated", GetRegularSoundModel().GetWinSound(),
                _slotParams.Params[i].BonusIcons.Select(icon => icon.IconIndex).ToList()));

            // The condition is evaluated when the animation is built, not when it plays.
            if (_isFreeSpinsBonus.IsSatisfied())
            {
                // The indicator step starts only after the line action finishes; Task.WhenAll ends
                // when both the win animation and the sound are done, and both use the current
                // stage's cancellation token.
                return new SequenceInterval(bonusAction, 
                    new LazyTaskAction(token => Task.WhenAll(_averageBetIndicator.IndicatorWinAnimationAsync(token), _averageBetIndicator.PlayActivateSoundAsync(token)), 
                        _stageHolder.CurrentStage.StageCancellationToken));
            }

            // Without the bonus condition, the parallel line action is returned on its own.
            return bonusAction;
        }
    }
}
