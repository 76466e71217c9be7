/*
 * Builds the reel stop action for this scatter animation flow. The landing animators are first
 * primed with the Stop state, then MultiEngineUtils builds a series action in which each engine
 * index gets its own Slot213 stop action. Every one of those per-engine actions shares the same
 * landing animator list.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using ContentSystem.BingoSlotMachine.Data.Framework.ReelEngine;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    /// <summary>
    /// Стандартная логика Scatter аниматора для Slot213.
    /// Приземление барабанов с анимацией + анимация выигрышных ячеек.
    /// </summary>
    internal class Slot213ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        /// <summary>
        /// The same list instance is passed to every per-engine stop action, so priming it once
        /// covers them all.
        /// </summary>
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot213ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs before the stop actions are built, so the animators already hold the stop
            // state when reels land.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // The spin config is derived per engine from the current slot state, and anticipation
            // is always on.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i => new Slot213SequentialAnticipatedSlotStopActionWithLandingAnimation(
                i,
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                _gameConfigs[i].AnticipationConfig,
                GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i],
                _landingAnimators,
                isUseAnticipation: true));
        }
    }
}
