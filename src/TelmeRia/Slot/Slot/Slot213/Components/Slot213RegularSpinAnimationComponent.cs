/*
 * Builds the regular-mode reel stop. The landing animators are set up from the Stop state, and
 * then each reel engine gets a Slot213 sequential stop action with anticipation and landing
 * animation, combined by the multi-engine anticipation series helper.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using ContentSystem.BingoSlotMachine.Data.Framework.ReelEngine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    /// <summary>
    /// Стандартная логика барабанов для Slot213.
    /// Остановка барабанов с анимацией приземления.
    /// </summary>
    internal class Slot213RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot213RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The same animator list is passed to every engine's stop action below, so all engines
            // share it.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Reels use the spin config for the current slot state, as the spin start does.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i => new Slot213SequentialAnticipatedSlotStopActionWithLandingAnimation(
                i,
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _slotState.GetSpinConfig(_gameConfigs[i]),
                _gameConfigs[i].AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i],
                _landingAnimators,
                isUseAnticipation: true));
        }
    }
}
