/*
 * Supplies the animation for a force-finished respins round. It checks the current response's
 * progressive jackpot states and builds a sequence only when the main progressive jackpot has
 * checkpoints and the first reel engine is active. Otherwise it returns an empty action with zero
 * duration. The sequence plays the win animation, enters respins with the initial respin reels,
 * and shows and animates every sticky icon and the jackpot popups. It then returns to the regular
 * slot, unsticks the icons and sets random base reels.
 */
using System.Linq;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot262.Jackpot;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.RandomReels;
using TelmeRia.Slot.Slot.Slot264.Jackpot;
using TelmeRia.Slot.Slot.Slot264.StickyIcons;
using JetBrains.Annotations;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot264.ReSpins
{
    internal class Slot264RespinsForceFinishAnimationController : IRespinsForceFinishAnimationController
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        
        private readonly ISlotSwitcherController _switcher;
        private readonly ISlot264StickyController _stickyController;
        private readonly ISlot262RandomReelsProvider _randomReelProvider;
        private readonly IStageHolder _stageHolder;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IMultiReelEngine _multiReelEngines;
        private readonly IIconsAnimationController _iconsAnimationController;
        private readonly IJackpotIconsConfig _jackpotIconsConfig;
        private readonly IJackpotWinPopupController _winPopupController;
        private readonly ISlot262RespinsConfig _respinsConfig;
        
        /// <summary>
        /// The first engine in the multi-engine list is treated as the regular engine, and its
        /// Active flag decides whether the force finish runs.
        /// </summary>
        private bool IsRegularEngineActive => GetFirstRegularEngine.Active;

        private IReelEngine GetFirstRegularEngine => _multiReelEngines.ReelEngines.First();

        public Slot264RespinsForceFinishAnimationController(
            [NotNull][ItemNotNull] ISlotSwitcherController switcher,
            [NotNull][ItemNotNull] IResponseProvider<SpinResponse> responseProvider,
            [NotNull][ItemNotNull] ISlot264StickyController stickyController,
            [NotNull][ItemNotNull] ISpinStopFooter spinStopFooter,
            [NotNull][ItemNotNull] IIconsAnimationController iconsAnimationController, 
            [NotNull][ItemNotNull] IMultiReelEngine multiReelEngines,
            [NotNull] IJackpotIconsConfig jackpotIconsConfig,
            [NotNull] IJackpotWinPopupController winPopupController,
            [NotNull] ISlot262RespinsConfig respinsConfig,
            [NotNull] ISlot262RandomReelsProvider randomReelProvider,
            [NotNull] IStageHolder stageHolder
        )
        {
            _switcher = switcher;
            _responseProvider = responseProvider;
            _stickyController = stickyController;
            _randomReelProvider = randomReelProvider;
            _stageHolder = stageHolder;
            _spinStopFooter = spinStopFooter;
            _multiReelEngines = multiReelEngines;
            _iconsAnimationController = iconsAnimationController;
            _jackpotIconsConfig = jackpotIconsConfig;
            _winPopupController = winPopupController;
            _respinsConfig = respinsConfig;
        }

        private bool IsForceFinish()
        {
            // A null current response, null progressive states, or states held in something other
            // than a List all mean there is no force finish.
            if(!(_responseProvider.Current?.ProgressiveStates is System.Collections.Generic.List<ProgressiveState> progressiveStates))
            {
                return false;
            }
            
            // The main state is the one whose id equals the last configured progressive jackpot
            // id; LINQ First throws if no state matches.
            ProgressiveState mainProgressiveState = progressiveStates.First(i => i.id == _jackpotIconsConfig.ProgressiveJackpotIds.Last());

            if (mainProgressiveState.checkpoints == null)
                return false;

            // Reaching this line means checkpoints exist, so the footer enters busy-spin mode even
            // when the regular engine is inactive and false is returned.
            _spinStopFooter.ToBusySpin();
            return IsRegularEngineActive;
        }

        private AbstractIntervalAction GetRespinsForceFinishAnimation()
        {
            // When nothing is to be played, an EmptyIntervalAction with zero duration is returned
            // instead of null.
            if (!IsForceFinish())
                return new EmptyIntervalAction(0f);
            
            // The token is read once here, so cancelling this stage also cancels the later sticky
            // icon load.
            CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken; 
            
            // Switching to respins and setting the initial respin reels run side by side, each at
            // end of frame.
            var switchModeParallel = new ParallelInterval(
                new FuncIntervalAction(() =>
                {
                    _switcher.SwitchToReSpins();
                }, useEndOfFrame: true),
                new FuncIntervalAction(() => { _randomReelProvider.SetInitialRespinReels(); }, useEndOfFrame: true)
            );

            // The win animation and the sticky start animation are created lazily through
            // OnceFactoredLazyAction when the series reaches them. The DelayBeforeWinUpdate pause
            // separates showing the icons from their start animation.
            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    // Only active engines have their running animations stopped before the win
                    // animation plays.
                    _multiReelEngines.ReelEngines.Where(i=>i.Active).ForEach(i =>
                    {
                        i.StopAllAnimations();
                    });
                }, useEndOfFrame:true),
                new OnceFactoredLazyAction(() => _iconsAnimationController.GetWinAnimation()),
                switchModeParallel,
                new LazyTaskAction(token => _stickyController.LoadAllStickyIcons(), token),
                new FuncIntervalAction(() =>
                {
                    _stickyController.ShowAllStickyIcons();
                }, useEndOfFrame: true),
                new EmptyIntervalAction(_respinsConfig.DelayBeforeWinUpdate),
                new OnceFactoredLazyAction(() => _stickyController.GetStartAnimation()),
                new SeriesAction(_winPopupController.GetJackpotPopupSequence()),
                new FuncIntervalAction(_switcher.SwitchToRegular, useEndOfFrame: true),
                new FuncIntervalAction(() =>
                {
                    // Icons are unstuck only after the switch back to the regular slot, and the
                    // base reels are randomised as the final step.
                    _stickyController.UnStickIcons();
                }, useEndOfFrame: true),
                new FuncIntervalAction(() => { _randomReelProvider.SetRandomBaseReels(); }, useEndOfFrame: true)
            );
        }

        public AbstractIntervalAction GetForceFinishAnimation()
        {
            // IsForceFinish, including its footer side effect, runs again on every call.
            return GetRespinsForceFinishAnimation();
        }
    }
}
