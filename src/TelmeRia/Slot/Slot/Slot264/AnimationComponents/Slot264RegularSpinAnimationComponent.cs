/*
 * Builds the stop animation for regular spins across all reel engines. It first passes the Stop
 * state to the landing animators, then chains each engine's anticipated stop action with landing
 * animation and, after those, the respins force-finish animation. GetAction exposes the same build
 * for the current response through ISlotActionProvider.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot222.Animations;
using TelmeRia.Slot.Slot.Slot264.ReSpins;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot264.AnimationComponents
{
    class Slot264RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent, ISlotActionProvider
    {
        private readonly IRespinsForceFinishAnimationController _forceRespinsFinishAnimationController;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly IList<int> _anticipationMaxIconForWin;

        public Slot264RegularSpinAnimationComponent(
            IList<ILandingAnimator> landingAnimators,
            ISlot222AnticipationMaxIconForWinConfig anticipationMaxIconForWinConfig,
            IRespinsForceFinishAnimationController forceRespinsFinishAnimationController
        )
        {
            _forceRespinsFinishAnimationController = forceRespinsFinishAnimationController;
            _landingAnimators = landingAnimators;
            // Only the list reference is taken from the config here; the config object itself is
            // not kept.
            _anticipationMaxIconForWin = anticipationMaxIconForWinConfig.AnticipationMaxIconForWin;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // This runs each time the stop action is built, before any stop action exists, and the
            // same animator list is then handed to every engine's stop action.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Each engine index i gets its own stop action from its sub view reels, free-spin
            // config, anticipation config and anticipator; the helper chains them in series with
            // anticipation.
            var regularSlotStopAction = MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(
                _reelEngines,
                _gameConfigs,
                i => new Slot222SequentialAnticipatedSlotStopActionWithLandingAnimation(
                    i,
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _gameConfigs[i].FreeSpinConfig,
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    true,
                    _anticipationMaxIconForWin
                )
            );

            var forceRespinsFinishAction = _forceRespinsFinishAnimationController.GetForceFinishAnimation();

            // The force-finish animation follows the combined stop action in series rather than
            // running alongside it.
            return new SeriesAction(regularSlotStopAction, forceRespinsFinishAction);
        }
        /// <summary>
        /// Each call builds a new action and re-runs ProcessResponse on the landing animators.
        /// </summary>
        public AbstractIntervalAction GetAction()
        {
            return CreateSlotStopAction(CurrentResponse);
        }
    }
}
