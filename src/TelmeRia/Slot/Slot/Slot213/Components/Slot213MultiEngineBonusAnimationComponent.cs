/*
 * Builds the bonus-mode reel stop. Landing animators are prepared from the Stop state, and then
 * one stop action per reel engine is created and run through the multi-engine anticipation series
 * helper.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    /// <summary>
    /// Стандартная логика анимированных барабанов в бонусном режиме для Slot213.
    /// Остановка барабанов с анимацией приземления + анимация анимированных символов.
    /// </summary>
    internal class Slot213MultiEngineBonusAnimationComponent : MultiEngineBonusAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot213MultiEngineBonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Called with the Stop state and the same animator list that every per-engine stop
            // action receives below.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i => new Slot213SequentialAnticipatedSlotStopActionWithLandingAnimation(
                i,
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _gameConfigs[i].FreeSpinConfig,
                _gameConfigs[i].AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i],
                _landingAnimators,
                isUseAnticipation: true));
        }
    }
}
