/*
 * Builds the reel stop actions for respins, choosing from each response how the reel engines stop.
 * Outside free spins all engines stop in parallel; with free spins they stop one after another.
 * The component also provides the per-engine free spins stop factory, which creates a sequential
 * anticipated stop action with landing animation using the configured maximum-icon-for-win
 * anticipation list.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.MultiEngine.Actions;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot222.Animations;
using TelmeRia.Slot.Slot.Slot252.Animations;
using JetBrains.Annotations;

using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    internal class Slot264RespinsFreeSpinsAnimationComponent : Slot252RespinFreeSpinAnimationComponent
    {
        [NotNull] private readonly IList<ILandingAnimator> _landingAnimators;
        /// <summary>
        /// Read once from the anticipation config at construction and passed to every free spins
        /// stop action that the factory creates.
        /// </summary>
        [NotNull] private readonly IList<int> _anticipationMaxIconForWin;

        public Slot264RespinsFreeSpinsAnimationComponent(
            [NotNull] IList<ILandingAnimator> landingAnimators,
            [NotNull] ISlot222AnticipationMaxIconForWinConfig anticipationMaxIconForWinConfig
        ) : base(landingAnimators)
        {
            _landingAnimators = landingAnimators;
            _anticipationMaxIconForWin = anticipationMaxIconForWinConfig.AnticipationMaxIconForWin;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig1, IReelSoundModel soundModel)
        {
            // Landing animators receive the Stop state before any stop action is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            Func<int, AbstractIntervalAction> singleEngineActions = GetSingleEngineActionsFunc(response, soundModel);
            
            // IsFreeSpins selects the branch, and both branches use the same single-engine action
            // factory.
            if (!IsFreeSpins(response)) 
                return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, singleEngineActions);
            
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, singleEngineActions);
        }

        protected override Func<int, AbstractIntervalAction> CreateFreeSpinsSlotStopAction(IReelSoundModel soundModel)
        {
            // The factory uses the engine index i to pick the reel engine, its sub-view reels, its
            // game config and its anticipator activator, so i must be a valid index into all of
            // them.
            return i =>
            {
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]);

                return new Slot222SequentialAnticipatedSlotStopActionWithLandingAnimation(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig,
                    soundModel,
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true,
                    _anticipationMaxIconForWin
                );
            };
        }
    }
}
